/*
 * Wraps a native bitstream filter context and exposes its class descriptor as an AVClass with this
 * wrapper as parent.
 */
namespace FFmpeg
{
	#region AVBSFContext
	public unsafe partial class AVBSFContext : AVBase
	{
		#region Internal Constructors
		internal AVBSFContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVBSFContext Properties
		public AVClass av_class { get { return ptrToAVClass(av_ptr->av_class, this); } }
		#endregion
	}
	#endregion
}
