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

			// libswscale reads past the ends of the rows, so it scales from a padded copy.
			AVFrame bgra = new AVFrame();
			AVFrame result = new AVFrame();
			bool bVALID = bgra.Alloc(AVPixelFormat.BGRA, data.Width, data.Height) >= 0 && frame.Copy(bgra) >= 0
				&& result.Alloc(_format, data.Width, data.Height) >= 0 && Scale(bgra, result) >= 0;
			frame.Dispose();
			bgra.Dispose();
			if (!bVALID) { result.Dispose(); result = null; }
			return result;
		}

		/// <summary>
		/// Converts an AVFrame to a 32-bit ARGB bitmap, or null when its format cannot be converted.
		/// </summary>
		public static Bitmap ToBitmap(AVFrame _frame)
		{
			// libswscale writes past the ends of the rows, so it scales into a padded frame
			// whose rows are then copied into the bitmap.
			AVFrame bgra = new AVFrame();
			Bitmap bitmap = null;
			if (bgra.Alloc(AVPixelFormat.BGRA, _frame.width, _frame.height) >= 0 && Scale(_frame, bgra) >= 0)
			{
				bitmap = new Bitmap(_frame.width, _frame.height, PixelFormat.Format32bppArgb);
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				Module1.av_image_copy_plane((byte*)data.Scan0, data.Stride, bgra.av_ptr->data, bgra.av_ptr->linesize, data.Width * 4, data.Height);
				bitmap.UnlockBits(data);
			}
			bgra.Dispose();
			return bitmap;
		}

		// Converts the frame's picture into a frame of the same size in another format (libswscale).
		private static int Scale(AVFrame _frame, AVFrame _result)
		{
			global::AVFrame* src = _frame.av_ptr;
			global::AVFrame* dst = _result.av_ptr;
			void* ctx = Module1.sws_getContext(src->width, src->height, (AVPixelFormat)src->format, src->width, src->height, (AVPixelFormat)dst->format, (int)SwsFlags.Bicubic, null, null, null);
			if (ctx == null) return AVRESULT.EINVAL;
			int nRES = Module1.sws_scale(ctx, &src->data, &src->linesize, 0, src->height, &dst->data, &dst->linesize);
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
