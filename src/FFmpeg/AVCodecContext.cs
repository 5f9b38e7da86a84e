/*
 * Wraps a native codec context: it creates one with a codec's defaults, opens it, moves packets
 * and frames through the send and receive calls, and copies parameters between contexts. Most
 * methods pass the native pointers straight to libavcodec and wrap the integer result in an
 * AVRESULT, where a negative value means an error. Callbacks are stored as managed delegates. The
 * internal GetFormat, GetBuffer2 and DrawHorizBand methods read the delegate under a lock on the
 * wrapper and call it outside that lock. Clone builds a context with generic defaults and copies
 * this one's parameters into it.
 */
using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region AVCodecContext
	public unsafe partial class AVCodecContext : AVBase, ICloneable
	{
		#region Protected Member Variables
		/// <summary>
		/// Managed callbacks. The properties and the internal dispatch methods read these under
		/// lock (this); a null handler yields the dispatch method's fallback result.
		/// </summary>
		protected GetBuffer2Handler m_pGetBuffer2;
		protected DrawHorizBandHandler m_pDrawHorizBand;
		protected GetFormatHandler m_pGetFormat;
		protected IntPtr m_pOpaque;
		protected IntPtr m_pGetFormatNative;
		protected IntPtr m_pDrawHorizBandNative;
		protected IntPtr m_pGetBuffer2Native;
		protected System.Runtime.InteropServices.GCHandle m_ThisPtr;
		#endregion

		#region Constructors
		/// <summary>
		/// A context with the codec's defaults (avcodec_alloc_context3; a null codec gives generic
		/// defaults), freed with the wrapper by avcodec_free_context.
		/// </summary>
		public AVCodecContext(AVCodec codec) : base(LibAVCodec.avcodec_alloc_context3((codec != null) ? (global::AVCodec*)codec._Pointer : null), null) { m_pFreep = &LibAVCodec.avcodec_free_context; }
		/// <summary>
		/// Wraps an existing native context; unlike the public constructor, it assigns no m_pFreep.
		/// </summary>
		internal AVCodecContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVCodecContext Core
		internal global::AVCodecContext* av_ptr { get { return (global::AVCodecContext*)m_pPointer; } }

		/// <summary>
		/// Opens the context for the codec (avcodec_open2). Options the codec does not take stay in
		/// the dictionary.
		/// </summary>
		public AVRESULT Open(AVCodec codec, AVDictionary options)
		{
			// avcodec_open2 may replace the dictionary with one holding the options it did not
			// use. The pointer is therefore passed by address, and the wrapper is repointed to the
			// result afterwards.
			void* p = (options != null) ? (void*)options._Pointer : null;
			int a_nRES = LibAVCodec.avcodec_open2(av_ptr, (codec != null) ? (global::AVCodec*)codec._Pointer : null, (options != null) ? &p : null);
			if (options != null) options.ChangePointer(p);
			return new AVRESULT(a_nRES);
		}

		/// <summary>
		/// Copies the codec parameters of this context into dst, through an AVCodecParameters
		/// (5.1 has no avcodec_copy_context).
		/// </summary>
		public AVRESULT CopyTo(AVCodecContext dst)
		{
			// A temporary parameter set carries the values across, and the finally block frees it
			// even when a step fails.
			global::AVCodecParameters* par = LibAVCodec.avcodec_parameters_alloc();
			try
			{
				int a_nRES = LibAVCodec.avcodec_parameters_from_context(par, av_ptr);
				// Writes into dst only if reading from this context succeeded; otherwise the first
				// error code is returned.
				if (a_nRES >= 0) a_nRES = LibAVCodec.avcodec_parameters_to_context(dst.av_ptr, par);
				return new AVRESULT(a_nRES);
			}
			finally { LibAVCodec.avcodec_parameters_free(&par); }
		}
		#endregion

		#region AVCodecContext CorePort
		// Properties
		public override int _StructureSize { get { return 1056; } }
		public AVClass av_class { get { return ptrToAVClass(av_ptr->av_class, this); } }

		// Delegate Properties
		public DrawHorizBandHandler draw_horiz_band { get { lock (this) return m_pDrawHorizBand; } }
		public GetFormatHandler get_format { get { lock (this) return m_pGetFormat; } }
		public GetBuffer2Handler get_buffer2 { get { lock (this) return m_pGetBuffer2; } }

		// debug
		public FFDebugMV debug_mv { get { return FFDebugMV.None; } set { } }

		// Methods
		public bool IsOpened { [return: MarshalAs(UnmanagedType.U1)] get { return LibAVCodec.avcodec_is_open(av_ptr) > 0; } }
		public AVRESULT Open(AVCodec codec) { return Open(codec, (AVDictionary)null); }
		public AVRESULT Close() { int a_nRES = LibAVCodec.avcodec_close(av_ptr); return new AVRESULT(a_nRES); }
		public void Flush() { LibAVCodec.avcodec_flush_buffers(av_ptr); }
		/// <summary>
		/// Returns the duration in samples of an audio frame of frame_bytes bytes, or 0 when
		/// libavcodec cannot determine it.
		/// </summary>
		public int GetAudioFrameDuration(int frame_bytes) { return LibAVCodec.av_get_audio_frame_duration(av_ptr, frame_bytes); }
		public AVRESULT SetParameters(AVCodecParameters par) { int a_nRES = LibAVCodec.avcodec_parameters_to_context(av_ptr, (global::AVCodecParameters*)par._Pointer); return new AVRESULT(a_nRES); }
		public AVRESULT EncodeSubtitle(IntPtr buf, int buf_size, AVSubtitle sub) { void* a_pSUB = (sub != null) ? (void*)sub._Pointer : null; int a_nRES = LibAVCodec.avcodec_encode_subtitle(av_ptr, (byte*)buf, buf_size, (global::AVSubtitle*)a_pSUB); return new AVRESULT(a_nRES); }
		/// <summary>
		/// A null packet is passed as null, which libavcodec treats as end of stream and uses to
		/// start draining the decoder.
		/// </summary>
		public AVRESULT SendPacket(AVPacket avpkt) { global::AVPacket* a_pPKT = (avpkt != null) ? (global::AVPacket*)avpkt._Pointer : null; int a_nRES = LibAVCodec.avcodec_send_packet(av_ptr, a_pPKT); return new AVRESULT(a_nRES); }
		/// <summary>
		/// A null frame throws here, because its pointer is read without a check.
		/// </summary>
		public AVRESULT ReceiveFrame(AVFrame frame) { int a_nRES = LibAVCodec.avcodec_receive_frame(av_ptr, (global::AVFrame*)frame._Pointer); return new AVRESULT(a_nRES); }
		/// <summary>
		/// A null frame is passed as null, which signals end of stream so the encoder flushes its
		/// remaining packets.
		/// </summary>
		public AVRESULT SendFrame(AVFrame frame) { global::AVFrame* a_pFrame = (frame != null) ? (global::AVFrame*)frame._Pointer : null; int a_nRES = LibAVCodec.avcodec_send_frame(av_ptr, a_pFrame); return new AVRESULT(a_nRES); }
		public AVRESULT ReceivePacket(AVPacket avpkt) { int a_nRES = LibAVCodec.avcodec_receive_packet(av_ptr, (global::AVPacket*)avpkt._Pointer); return new AVRESULT(a_nRES); }

		public AVRESULT default_get_buffer2(AVFrame frame, int flags) { global::AVFrame* a_pFrame = (frame != null) ? (global::AVFrame*)frame._Pointer : null; int a_nRES = LibAVCodec.avcodec_default_get_buffer2(av_ptr, a_pFrame, flags); return new AVRESULT(a_nRES); }

		/// <summary>
		/// The handler is copied under the lock and called after the lock is released, so the
		/// handler does not run while holding the wrapper's lock.
		/// </summary>
		internal virtual void DrawHorizBand(AVFrame src, int[] offset, int y, int type, int height) { DrawHorizBandHandler handler; lock (this) handler = m_pDrawHorizBand; if (handler != null) handler(this, src, offset, y, type, height); }
		internal virtual AVPixelFormat GetFormat(AVPixelFormat[] fmt) { GetFormatHandler handler; lock (this) handler = m_pGetFormat; if (handler != null) return handler(this, fmt); return AVPixelFormat.NONE; }
		/// <summary>
		/// With no handler set, returns ENOSYS instead of allocating.
		/// </summary>
		internal virtual AVRESULT GetBuffer2(AVFrame frame, int flags) { GetBuffer2Handler handler; lock (this) handler = m_pGetBuffer2; if (handler != null) return handler(this, frame, flags); return AVRESULT.ENOSYS; }

		/// <summary>
		/// The clone is created without a codec and is not opened; it carries only the copied
		/// parameters.
		/// </summary>
		public virtual object Clone() { AVCodecContext pCodecCtx = new AVCodecContext((AVCodec)null); CopyTo(pCodecCtx); return pCodecCtx; }

		// avcodec.h static
		public static AVClass GetClass() { return new AVClass((void*)LibAVCodec.avcodec_get_class(), null); }
		#endregion
	}
	#endregion
}
