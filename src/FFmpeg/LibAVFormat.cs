using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region LibAVFormat
	/// <summary>
	/// libavformat's imports. FFmpeg 5.1 registers its formats and protocols by itself, so
	/// RegisterAll only records that registration is done.
	/// </summary>
	public unsafe partial class LibAVFormat
	{
		#region LibAVFormat Core
		public static void RegisterAll() { m_bRegistered = true; }
		#endregion

		#region avformat.h
		[DllImport("avformat", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint avformat_version();
		[DllImport("avformat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "avformat_configuration")]
		private static extern sbyte* avformat_configuration_();
		[DllImport("avformat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "avformat_license")]
		private static extern sbyte* avformat_license_();
		[DllImport("avformat", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avformat_network_init();
		[DllImport("avformat", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avformat_network_deinit();
		/// <summary>
		/// The library's static text is copied, never freed.
		/// </summary>
		internal static string avformat_configuration() { return new string(avformat_configuration_()); }
		internal static string avformat_license() { return new string(avformat_license_()); }
		#endregion

		#region avio.h
		[DllImport("avformat", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* avio_enum_protocols(void** opaque, int output);
		#endregion
	}
	#endregion
}
