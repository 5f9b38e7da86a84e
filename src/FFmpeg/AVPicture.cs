using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region AVPicture
	public unsafe partial class AVPicture : AVBase
	{
		#region Static Properties
		/// <summary>
		/// Count of plane pointers in the native picture layout.
		/// </summary>
		public static int NUM_DATA_POINTERS = 8;
		#endregion

		#region Protected Properties
		private int m_nWidth;
		private int m_nHeight;
		private AVPixelFormat m_nFormat;
		#endregion

		#region Unmanaged Image Properties
		protected int m_nNumDataPointers;
		protected int m_nDataAllocated;
		#endregion

		#region Constructors
		/// <summary>
		/// If allocation fails, the finally block disposes the partly built object, so a failed
		/// constructor leaves no native memory behind.
		/// </summary>
		public AVPicture(AVPixelFormat pix_fmt, int width, int height, int align) : base(null, null)
		{
			m_nWidth = 0;
			m_nHeight = 0;
			m_nFormat = AVPixelFormat.NONE;
			m_nNumDataPointers = NUM_DATA_POINTERS;
			m_nDataAllocated = 0;

			bool bVALID = false;
			try
			{
				// The structure must exist before Alloc writes plane pointers and linesizes into
				// it.
				this.AllocPointer(_StructureSize);
				this.Alloc(pix_fmt, width, height, align);
				bVALID = true;
			}
			finally
			{
				// Reached only when an exception is thrown between allocation and setting the
				// flag.
				if (!bVALID) base.Dispose(true);
			}
		}
		public AVPicture(AVPixelFormat pix_fmt, int width, int height) : base(null, null)
		{
			m_nWidth = 0;
			m_nHeight = 0;
			m_nFormat = AVPixelFormat.NONE;
			m_nNumDataPointers = NUM_DATA_POINTERS;
			m_nDataAllocated = 0;

			bool bVALID = false;
			try
			{
				this.AllocPointer(_StructureSize);
				this.Alloc(pix_fmt, width, height);
				bVALID = true;
			}
			finally
			{
				if (!bVALID) base.Dispose(true);
			}
		}
		/// <summary>
		/// Allocates only the empty structure; image planes are added later by Alloc.
		/// </summary>
		public AVPicture() : base(null, null)
		{
			m_nWidth = 0;
			m_nHeight = 0;
			m_nFormat = AVPixelFormat.NONE;
			m_nNumDataPointers = NUM_DATA_POINTERS;
			m_nDataAllocated = 0;

			bool bVALID = false;
			try
			{
				this.AllocPointer(_StructureSize);
				bVALID = true;
			}
			finally
			{
				if (!bVALID) base.Dispose(true);
			}
		}
		#endregion

		#region Internal Constructors
		/// <summary>
		/// Wraps native memory owned elsewhere; the parent keeps that owner reachable.
		/// </summary>
		internal AVPicture(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region Unmanaged Image Methods
		private void Unmanaged_Free() { this.Free(); }
		private void Unmanaged_Dispose()
		{
			// On the finalizer path, image data should already be freed, so a nonzero size means
			// Dispose was never called.
			bool bVALID = (m_nDataAllocated == 0);
			Debug.Assert(bVALID);
		}
		#endregion

		#region AVPicture Public Properties
		public override int _StructureSize { get { return 96; } }
		// Get the total number of bytes allocated by Alloc for the picture pointer
		public int AllocatedSize { get { return m_nDataAllocated; } }
		// Virtual AVPicture properties
		public virtual int width { get { return m_nWidth; } set { m_nWidth = value; } }
		public virtual int height { get { return m_nHeight; } set { m_nHeight = value; } }
		/// <summary>
		/// The raw int is stored as a pixel format without range checks.
		/// </summary>
		public virtual int format { get { return (int)m_nFormat; } set { m_nFormat = (AVPixelFormat)value; } }
		#endregion

		#region AVPicture Methods
		/// <summary>
		/// Allocates the image planes (av_image_alloc) into the picture's pointers and linesizes,
		/// after freeing any earlier image. Returns the size in bytes, or a negative error.
		/// </summary>
		public virtual int Alloc(AVPixelFormat pix_fmt, int width, int height, int align)
		{
			Free();
			int nRES = Module1.av_image_alloc((byte**)m_pPointer, (int*)((byte**)m_pPointer + NUM_DATA_POINTERS), width, height, pix_fmt, align);
			if (nRES >= 0) { m_nDataAllocated = nRES; m_nWidth = width; m_nHeight = height; m_nFormat = pix_fmt; }
			return nRES;
		}
		/// <summary>
		/// Frees the image Alloc made; its planes share the buffer of the first.
		/// </summary>
		public virtual void Free() { if (m_nDataAllocated != 0) { Module1.av_freep(m_pPointer); m_nDataAllocated = 0; } }
		// Alloc an image for this AVPicture using align = 1
		public virtual int Alloc(AVPixelFormat pix_fmt, int width, int height) { return this.Alloc(pix_fmt, width, height, 1); }
		// Return the size in bytes of the allocated image with the requested parameters.
		public static int GetSize(AVPixelFormat pix_fmt, int width, int height, int align) { return Module1.av_image_get_buffer_size(pix_fmt, width, height, align); }
		// Return the size in bytes of the allocated image with the requested parameters. Alignment defaults to 1
		public static int GetSize(AVPixelFormat pix_fmt, int width, int height) { return Module1.av_image_get_buffer_size(pix_fmt, width, height, 1); }
		// Get the size in bytes of a scanline in plane of the image with the given format and width
		public static int GetLinesize(AVPixelFormat pix_fmt, int width, int plane) { return Module1.av_image_get_linesize(pix_fmt, width, plane); }
		// Initialize linesizes for an image with the given format and width
		public static int FillLinesizes(AVIntArray linesizes, AVPixelFormat pix_fmt, int width)
		{
			// The native call writes four linesizes, so a shorter array would be overrun.
			if (linesizes.Count < 4) throw new ArgumentException("linesizes");
			// Example: for a packed 32-bit format at width 100, linesize[0] becomes 400 and the
			// other entries are 0.
			return Module1.av_image_fill_linesizes((int*)linesizes._Pointer, pix_fmt, width);
		}

		// AVPicture Static Methods
		// Check the dimensions of the image with the specified width and height
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CheckSize(uint w, uint h) { return (0 <= Module1.av_image_check_size(w, h, 0, null)); }
		// Check the SAR (Sample Aspect Ratio) of the image with the specified width and height
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CheckSAR(uint w, uint h, AVRational sar) { return (0 == Module1.av_image_check_sar(w, h, *(global::AVRational*)sar._Pointer)); }
		/**
		* Copy image plane from src to dst.
		* That is, copy "height" number of lines of "bytewidth" bytes each.
		* The first byte of each successive line is separated by *_linesize bytes.
		*
		* @param dst_linesize linesize for the image plane in dst
		* @param src_linesize linesize for the image plane in src
		*/
		public static void CopyPlane(IntPtr dst, int dst_linesize, IntPtr src, int src_linesize, int bytewidth, int height) { Module1.av_image_copy_plane((byte*)dst, dst_linesize, (byte*)src, src_linesize, bytewidth, height); }
		#endregion

		#region Dispose
		/// <summary>
		/// Freeing native memory can raise access violations; this attribute lets them reach the
		/// finally so base disposal still runs.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{ if (bDisposing) try { Unmanaged_Free(); } finally { base.Dispose(true); } else try { Unmanaged_Dispose(); } finally { base.Dispose(false); } }
		#endregion
	}
	#endregion
}
