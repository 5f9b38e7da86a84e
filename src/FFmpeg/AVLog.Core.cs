using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	public partial class AVLog
	{
		#region Native
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe void av_log(void* avcl, int level, sbyte* fmt);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe sbyte* av_default_item_name(void* ctx);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe int av_default_get_category(void* ptr);
		#endregion
	}
}
