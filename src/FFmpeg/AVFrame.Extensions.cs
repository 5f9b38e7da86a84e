using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region AVFrame.Extensions
	public unsafe partial class AVFrame
	{
		#region Image
		/// <summary>
		/// Converts a bitmap to AVFrame
		/// </summary>
		/// <param name="_image">bitmap to convert</param>
		public static AVFrame FromImage(System.Drawing.Bitmap _image)
		{
			// BGRA matches the byte order of the locked 32-bit bitmap data.
			AVPixelFormat format = AVPixelFormat.BGRA;
			// By default the frame takes ownership and disposes the bitmap.
			return AVFrame.FromImage(_image, format, true);
		}
		public static AVFrame FromImage(System.Drawing.Bitmap _image, AVPixelFormat _format)
		{
			return AVFrame.FromImage(_image, _format, true);
		}
		/// <summary>
		/// Pass false to keep the bitmap usable after the frame is released.
		/// </summary>
		public static AVFrame FromImage(Bitmap _image, [MarshalAs(UnmanagedType.U1)] bool bDeleteBitmap)
		{
			return AVFrame.FromImage(_image, AVPixelFormat.BGRA, bDeleteBitmap);
		}

		/// <summary>
		/// Converts a bitmap to an AVFrame of the given format; with bDeleteBitmap the frame
		/// disposes the bitmap when it is released. Written with issue 3 (frame and Bitmap).
		/// </summary>
		public static AVFrame FromImage(Bitmap _image, AVPixelFormat _format, [MarshalAs(UnmanagedType.U1)] bool bDeleteBitmap)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Converts an AVFrame to a bitmap. Written with issue 3 (frame and Bitmap).
		/// </summary>
		public static Bitmap ToBitmap(AVFrame _frame)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Converts an AVFrame to bitmap
		/// </summary>
		public Bitmap ToBitmap()
		{
			return AVFrame.ToBitmap(this);
		}
		#endregion Image
	}
	#endregion

}
