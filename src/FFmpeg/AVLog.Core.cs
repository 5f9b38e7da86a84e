using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	public partial class AVLog
	{
		#region Native
		/// <summary>
		/// Logs the text as it is: it goes to av_log as the argument of a "%s" format, so a '%'
		/// in it is printed, not read as a conversion.
		/// </summary>
		private static unsafe void av_log(void* avcl, int level, sbyte* text)
		{
			fixed (byte* fmt = "%s"u8)
			{
				av_log(avcl, level, (sbyte*)fmt, text);
			}
		}
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe void av_log(void* avcl, int level, sbyte* fmt, sbyte* arg);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe sbyte* av_default_item_name(void* ctx);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe int av_default_get_category(void* ptr);
		#endregion
	}
}
