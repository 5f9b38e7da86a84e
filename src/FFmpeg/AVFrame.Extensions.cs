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
		/// Converts a bitmap to an AVFrame of the given format, or null when the format cannot be
		/// made. A BGRA frame reads the locked bitmap's pixels in place, and with bDeleteBitmap the
		/// frame disposes the bitmap when it is released; another format gets a copy, and the
		/// bitmap is then unlocked (and with bDeleteBitmap disposed) at once.
		/// </summary>
		public static AVFrame FromImage(Bitmap _image, AVPixelFormat _format, [MarshalAs(UnmanagedType.U1)] bool bDeleteBitmap)
		{
			AVFrame frame = new AVFrame();
			BitmapData data = new AVImage(_image, frame, bDeleteBitmap).data;
			frame.av_ptr->data = (byte*)data.Scan0;
			frame.av_ptr->linesize = data.Stride;
			frame.av_ptr->width = data.Width;
			frame.av_ptr->height = data.Height;
			frame.av_ptr->format = AVPixelFormat.BGRA;
			if (_format == AVPixelFormat.BGRA) return frame;

			AVFrame result = new AVFrame();
			bool bVALID = result.Alloc(_format, data.Width, data.Height) >= 0 && Scale(frame, &result.av_ptr->data, &result.av_ptr->linesize, _format) >= 0;
			frame.Dispose();
			if (!bVALID) { result.Dispose(); result = null; }
			return result;
		}

		/// <summary>
		/// Converts an AVFrame to a 32-bit ARGB bitmap, or null when its format cannot be converted.
		/// </summary>
		public static Bitmap ToBitmap(AVFrame _frame)
		{
			Bitmap bitmap = new Bitmap(_frame.width, _frame.height, PixelFormat.Format32bppArgb);
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			byte* dst = (byte*)data.Scan0;
			int linesize = data.Stride;
			int nRES = Scale(_frame, &dst, &linesize, AVPixelFormat.BGRA);
			bitmap.UnlockBits(data);
			if (nRES < 0) { bitmap.Dispose(); bitmap = null; }
			return bitmap;
		}

		// Converts the frame's picture into planes of the same size in another format (libswscale).
		private static int Scale(AVFrame _frame, byte** dst, int* dst_linesize, AVPixelFormat dst_format)
		{
			global::AVFrame* src = _frame.av_ptr;
			void* ctx = Module1.sws_getContext(src->width, src->height, (AVPixelFormat)src->format, src->width, src->height, dst_format, (int)SwsFlags.Bicubic, null, null, null);
			if (ctx == null) return AVRESULT.EINVAL;
			int nRES = Module1.sws_scale(ctx, &src->data, &src->linesize, 0, src->height, dst, dst_linesize);
			Module1.sws_freeContext(ctx);
			return nRES;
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
