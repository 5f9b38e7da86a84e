using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace FFmpeg
{
	#region AVFrame
	public unsafe partial class AVFrame : AVPicture, ICloneable
	{
		#region Internal Constructors
		/// <summary>
		/// Wraps a native frame owned elsewhere; the parent keeps that owner reachable.
		/// </summary>
		internal AVFrame(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region Constructors
		/// <summary>
		/// An empty frame (av_frame_alloc), freed with the wrapper by av_frame_free.
		/// </summary>
		public AVFrame() : base(Module1.av_frame_alloc(), null) { m_pFreep = &Module1.av_frame_free; }
		#endregion

		#region AVFrame Core
		internal global::AVFrame* av_ptr { get { return (global::AVFrame*)m_pPointer; } }

		/// <summary>
		/// Sets the audio format, layout and sample count, then allocates the buffers.
		/// </summary>
		public int Alloc(AVSampleFormat sample_fmt, AVChannelLayout ch, int nb_samples, int align) { av_ptr->format = sample_fmt; av_ptr->channel_layout = ch; av_ptr->nb_samples = nb_samples; return Module1.av_frame_get_buffer(av_ptr, align); }

		/// <summary>
		/// Sets the picture format and size, then allocates reference-counted buffers.
		/// </summary>
		public override int Alloc(AVPixelFormat pix_fmt, int width, int height, int align) { av_ptr->format = pix_fmt; av_ptr->width = width; av_ptr->height = height; return Module1.av_frame_get_buffer(av_ptr, align); }

		internal AVBufferRef GetBuf(int index) { return ptrToAVBufferRef((&av_ptr->buf)[index], this); }
		internal void SetBuf(int index, AVBufferRef value) { (&av_ptr->buf)[index] = (value != null) ? (global::AVBufferRef*)value._Pointer : null; }

		/// <summary>
		/// A new frame referencing the same data (av_frame_clone).
		/// </summary>
		public virtual object Clone() { AVFrame frame = new AVFrame(Module1.av_frame_clone(av_ptr), null); frame.m_pFreep = &Module1.av_frame_free; return frame; }
		#endregion

		#region AVFrame Properties
		public override int _StructureSize { get { return 536; } }
		// The picture properties read the native frame.
		public override int width { get { return av_ptr->width; } }
		public override int height { get { return av_ptr->height; } }
		public override int format { get { return av_ptr->format; } }
		/// <summary>
		/// A new view on each access; indexing reads and writes the parent frame's buffer
		/// references.
		/// </summary>
		public AVBufferRefArray buf { get { return new AVBufferRefArray(this); } }
		#endregion

		#region AVFrame Methods
		/// <summary>
		/// Alignment 0 lets the library choose the default.
		/// </summary>
		public int Alloc(AVSampleFormat sample_fmt, AVChannelLayout ch, int nb_samples) { return Alloc(sample_fmt, ch, nb_samples, 0); }

		/// <summary>
		/// Overrides the picture default of 1 so frames use the library's default alignment.
		/// </summary>
		public override int Alloc(AVPixelFormat pix_fmt, int width, int height) { return Alloc(pix_fmt, width, height, 0); }

		public bool IsWritable { [return: MarshalAs(UnmanagedType.U1)] get { return (Module1.av_frame_is_writable(av_ptr) == 1); } }
		// Ensure that the frame data is writable, avoiding data copy if possible.
		[return: MarshalAs(UnmanagedType.U1)]
		public bool MakeWritable()
		{
			// Zero means the frame now owns writable data, possibly after a copy.
			return (Module1.av_frame_make_writable(av_ptr) == 0);
		}

		/*
		* Move everything contained in this frame to dst and reset this frame
		*/
		public void Move(AVFrame dst) { Module1.av_frame_move_ref(dst.av_ptr, av_ptr); dst.m_pDescructor = m_pDescructor; dst.m_pFree = m_pFree; m_pDescructor = null; }

		// Allocate new buffer(s) for this AVFrame's data planes
		public AVRESULT AllocateBuffers(int align) { int nRES = Module1.av_frame_get_buffer(av_ptr, align); return new AVRESULT(nRES); }
		// Allocate new buffer(s) for this AVFrame's data planes with the default alignment.
		public AVRESULT AllocateBuffers() { int nRES = Module1.av_frame_get_buffer(av_ptr, 0); return new AVRESULT(nRES); }

		/*
		* Copy the frame data from src to dst.
		* This function does not allocate anything
		* Buffers in dst must be allocated and be sufficiently large
		*/
		public AVRESULT Copy(AVFrame dst) { int nRES = Module1.av_frame_copy(dst.av_ptr, av_ptr); return new AVRESULT(nRES); }

		/*
		*	Only metadata such as attributes are copied, not any video or
		*	audio data.
		*/
		public AVRESULT CopyProps(AVFrame dst) { int nRES = Module1.av_frame_copy_props(dst.av_ptr, av_ptr); return new AVRESULT(nRES); }

		/// <summary>
		/// Returns the buffer reference behind a plane; the frame is the parent so it stays alive
		/// while the reference is in use.
		/// </summary>
		public AVBufferRef GetPlaneBuffer(int plane) { return ptrToAVBufferRef((void*)Module1.av_frame_get_plane_buffer(av_ptr, plane), this); }

		/// <summary>
		/// The frame owns the new side data; a null result means allocation failed.
		/// </summary>
		public AVFrameSideData NewSideData(AVFrameSideDataType type, int size) { return ptrToAVFrameSideData((void*)Module1.av_frame_new_side_data(av_ptr, type, size), this); }
		public AVFrameSideData GetSideData(AVFrameSideDataType type) { return ptrToAVFrameSideData((void*)Module1.av_frame_get_side_data(av_ptr, type), this); }
		public void RemoveSideData(AVFrameSideDataType type) { Module1.av_frame_remove_side_data(av_ptr, type); }

		/**
		* Fill AVFrame audio data and linesize pointers.
		*
		* The buffer buf must be a preallocated buffer with a size big enough
		* to contain the specified samples amount. The filled AVFrame data
		* pointers will point to this buffer.
		*
		* AVFrame extended_data channel pointers are allocated if necessary for
		* planar audio.
		*
		* @param frame       the AVFrame
		*                    frame->nb_samples must be set prior to calling the
		*                    function. This function fills in frame->data,
		*                    frame->extended_data, frame->linesize[0].
		* @param nb_channels channel count
		* @param sample_fmt  sample format
		* @param buf         buffer to use for frame data
		* @param buf_size    size of buffer
		* @param align       plane size sample alignment (0 = default)
		* @return            0 on success, negative error code on failure.
		*/
		public int FillAudio(int nb_channels, AVSampleFormat sample_fmt, IntPtr buf, int buf_size, int align) { return Module1.avcodec_fill_audio_frame(av_ptr, nb_channels, sample_fmt, (byte*)buf, buf_size, align); }
		#endregion

		#region Dispose
		/// <summary>
		/// Unref drops all buffer references before base cleanup; clearing the destructor stops a
		/// second release later.
		/// </summary>
		public override void Free() { Module1.av_frame_unref(av_ptr); m_pDescructor = null; base.Free(); }
		#endregion
	}
	#endregion

	#region AVFrame.AVBufferRefArray
	unsafe partial class AVFrame
	{
		public class AVBufferRefArray
		{
			#region Private Member Variables
			AVFrame m_pParent;
			#endregion

			#region AVBufferRefArray
			internal AVBufferRefArray(AVFrame _parent) { m_pParent = _parent; }
			#endregion

			#region AVBufferRefArray Indexer
			public AVBufferRef this[int index] { get { return m_pParent.GetBuf(index); } set { m_pParent.SetBuf(index, value); } }
			#endregion
		}
	}
	#endregion
	#region AVFrame.AVImage
	partial class AVFrame
	{
		/// <summary>
		/// Keeps a bitmap locked so its pixels can be read as frame data; it is unlocked on
		/// dispose.
		/// </summary>
		private unsafe class AVImage : AVBase
		{
			private System.Drawing.Imaging.BitmapData m_pData = null;
			private System.Drawing.Bitmap m_pBitmap;
			private bool m_bDeleteBitmap = false;

			public AVImage(System.Drawing.Bitmap _image, AVFrame _frame, [MarshalAs(UnmanagedType.U1)] bool bDeleteBitmap) : base(null, _frame)
			{
				bool bVALID = false;
				try
				{
					m_pBitmap = _image;
					m_bDeleteBitmap = bDeleteBitmap;

					var bounds = new System.Drawing.Rectangle(0, 0, m_pBitmap.Width, _image.Height);
					// Locked read only as 32-bit straight ARGB (BGRA in memory), so the data is in
					// that layout whatever the bitmap's own format.
					m_pData = m_pBitmap.LockBits(bounds, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					bVALID = true;
				}
				finally
				{
					// If locking throws, base disposal runs so no half-built wrapper stays behind.
					if (!bVALID)
						base.Dispose(true);
				}
			}

			public System.Drawing.Imaging.BitmapData data { get { return m_pData; } }

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
			{
				if(bDisposing) try
				{
					// Exchange makes disposal run once: a second Dispose finds null and does not
					// unlock again.
					var pData = Interlocked.Exchange(ref m_pData, null);
					if (pData != null) m_pBitmap.UnlockBits(pData);

					var pBitmap = Interlocked.Exchange(ref m_pBitmap, null);
					// The bitmap is disposed only when this wrapper was given ownership of it.
					if (pBitmap != null && m_bDeleteBitmap)
						pBitmap.Dispose();
				}
				finally { base.Dispose(true); }
				else base.Dispose(false);
			}
		}
	}
	#endregion
}
