/*
 * Gives each wrapper type one internal constructor that passes a native pointer and its parent
 * wrapper to AVBase, which holds both; none of them adds state or behaviour. AVIntArray is the
 * exception: it has no parent, asks AVBase for room for a given number of ints, and reads them
 * back by index. AVPixFmtDescriptor's constructor takes a typed native pointer where the others
 * take void*.
 */
namespace FFmpeg
{
	// Wrappers that the factories in AVBase name and no file of the folder holds. Each has only
	// the constructor they call; the native data belongs to the parent.

	#region AVClass
	public unsafe partial class AVClass : AVBase
	{
		/// <summary>
		/// Being internal, only code in this assembly can wrap a pointer, and the pointer is not
		/// checked for null here.
		/// </summary>
		internal AVClass(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVBufferRef
	public unsafe partial class AVBufferRef : AVBase
	{
		internal AVBufferRef(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVFrameSideData
	public unsafe partial class AVFrameSideData : AVBase
	{
		internal AVFrameSideData(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVCodecParameters
	public unsafe partial class AVCodecParameters : AVBase
	{
		internal AVCodecParameters(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVSubtitle
	public unsafe partial class AVSubtitle : AVBase
	{
		internal AVSubtitle(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVProfile
	public unsafe partial class AVProfile : AVBase
	{
		internal AVProfile(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVOption
	public unsafe partial class AVOption : AVBase
	{
		internal AVOption(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVOptionRanges
	public unsafe partial class AVOptionRanges : AVBase
	{
		internal AVOptionRanges(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVOptionRange
	public unsafe partial class AVOptionRange : AVBase
	{
		internal AVOptionRange(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVStereo3D
	public unsafe partial class AVStereo3D : AVBase
	{
		internal AVStereo3D(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVCodecHWConfig
	public unsafe partial class AVCodecHWConfig : AVBase
	{
		internal AVCodecHWConfig(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVComponentDescriptor
	public unsafe partial class AVComponentDescriptor : AVBase
	{
		internal AVComponentDescriptor(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVSubtitleRect
	public unsafe partial class AVSubtitleRect : AVBase
	{
		internal AVSubtitleRect(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVPacketSideData
	public unsafe partial class AVPacketSideData : AVBase
	{
		internal AVPacketSideData(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region RcOverride
	public unsafe partial class RcOverride : AVBase
	{
		internal RcOverride(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVDeviceCapabilitiesQuery
	public unsafe partial class AVDeviceCapabilitiesQuery : AVBase
	{
		internal AVDeviceCapabilitiesQuery(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVFormatContext
	public unsafe partial class AVFormatContext : AVBase
	{
		/// <summary>
		/// This constructor allocates nothing; it wraps a context pointer obtained elsewhere.
		/// </summary>
		internal AVFormatContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVDeviceInfo
	public unsafe partial class AVDeviceInfo : AVBase
	{
		internal AVDeviceInfo(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVOptions
	public unsafe partial class AVOptions : AVBase
	{
		internal AVOptions(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVCodecTag
	public unsafe partial class AVCodecTag : AVBase
	{
		internal AVCodecTag(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVInputFormat
	public unsafe partial class AVInputFormat : AVBase
	{
		internal AVInputFormat(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVOutputFormat
	public unsafe partial class AVOutputFormat : AVBase
	{
		internal AVOutputFormat(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVIOContext
	public unsafe partial class AVIOContext : AVBase
	{
		internal AVIOContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVProgram
	public unsafe partial class AVProgram : AVBase
	{
		internal AVProgram(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVChapter
	public unsafe partial class AVChapter : AVBase
	{
		internal AVChapter(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVStream
	public unsafe partial class AVStream : AVBase
	{
		/// <summary>
		/// The parent passed in is the wrapper that produced the stream pointer.
		/// </summary>
		internal AVStream(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region URLProtocol
	public unsafe partial class URLProtocol : AVBase
	{
		internal URLProtocol(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region URLContext
	public unsafe partial class URLContext : AVBase
	{
		internal URLContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVIODirEntry
	public unsafe partial class AVIODirEntry : AVBase
	{
		internal AVIODirEntry(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region SwsVector
	public unsafe partial class SwsVector : AVBase
	{
		internal SwsVector(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVPixFmtDescriptor
	public unsafe partial class AVPixFmtDescriptor : AVBase
	{
		/// <summary>
		/// This one takes the typed descriptor pointer, so a result of av_pix_fmt_desc_get can be
		/// passed without a cast; it still reaches AVBase as a plain pointer.
		/// </summary>
		internal AVPixFmtDescriptor(global::AVPixFmtDescriptor* _pointer, AVBase _parent) : base(_pointer, _parent) { }
	}
	#endregion

	#region AVIntArray
	/// <summary>
	/// A native array of ints, such as the linesizes FFmpeg fills in.
	/// </summary>
	public unsafe partial class AVIntArray : AVBase
	{
		/// <summary>
		/// The element count is kept because the native block carries no length of its own.
		/// </summary>
		private int m_nCount;
		/// <summary>
		/// With no pointer and no parent, the memory comes from AllocPointer, which is sized in
		/// bytes: a count of 6 asks for 24 bytes.
		/// </summary>
		public AVIntArray(int count) : base(null, null) { AllocPointer(count * sizeof(int)); m_nCount = count; }
		public int Count { get { return m_nCount; } }
		/// <summary>
		/// It reads through the raw pointer with no range check, so index must stay between 0 and
		/// Count − 1; values are only read here, and native calls fill them.
		/// </summary>
		public int this[int index] { get { return ((int*)m_pPointer)[index]; } }
	}
	#endregion
}
