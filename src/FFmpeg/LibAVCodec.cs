/*
 * Declares the libavcodec functions the wrappers use, all imported from "avcodec" with the C
 * calling convention, and keeps a flag that RegisterAll sets. The imports cover codec lookup,
 * context allocation and opening, parameter copying, the send/receive encode and decode calls,
 * packet allocation, and iteration over bitstream filters and parsers. A private constructor and
 * static members mean the class is never instantiated.
 */
using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region LibAVCodec
	/// <summary>
	/// libavcodec's imports. FFmpeg 5.1 registers its codecs, parsers and bitstream filters by
	/// itself, so RegisterAll only records that registration is done.
	/// </summary>
	public unsafe partial class LibAVCodec
	{
		#region Static Constructor
		/// <summary>
		/// Only RegisterAll writes it, and repeated calls leave it true.
		/// </summary>
		private static bool m_bRegistered = false;
		#endregion

		private LibAVCodec() { }

		#region LibAVCodec Core
		public static void RegisterAll() { m_bRegistered = true; }
		#endregion

		#region avcodec.h
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVCodecContext* avcodec_alloc_context3(global::AVCodec* codec);
		/// <summary>
		/// It takes the address of the context pointer so it can free the context and null the
		/// pointer; void** accepts any pointer to a pointer.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void avcodec_free_context(void** avctx);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_open2(global::AVCodecContext* avctx, global::AVCodec* codec, void** options);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_is_open(global::AVCodecContext* s);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_close(global::AVCodecContext* avctx);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void avcodec_flush_buffers(global::AVCodecContext* avctx);
		/// <summary>
		/// Returns 0 when the duration in samples cannot be worked out.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_get_audio_frame_duration(global::AVCodecContext* avctx, int frame_bytes);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVCodecParameters* avcodec_parameters_alloc();
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void avcodec_parameters_free(global::AVCodecParameters** par);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_parameters_from_context(global::AVCodecParameters* par, global::AVCodecContext* codec);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_parameters_to_context(global::AVCodecContext* codec, global::AVCodecParameters* par);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_encode_subtitle(global::AVCodecContext* avctx, byte* buf, int buf_size, global::AVSubtitle* sub);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_send_packet(global::AVCodecContext* avctx, global::AVPacket* avpkt);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_receive_frame(global::AVCodecContext* avctx, global::AVFrame* frame);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_send_frame(global::AVCodecContext* avctx, global::AVFrame* frame);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_receive_packet(global::AVCodecContext* avctx, global::AVPacket* avpkt);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_default_get_buffer2(global::AVCodecContext* s, global::AVFrame* frame, int flags);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVClass* avcodec_get_class();
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVCodec* avcodec_find_encoder(int id);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVCodec* avcodec_find_decoder(int id);
		#endregion

		#region packet.h
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVPacket* av_packet_alloc();
		/// <summary>
		/// Like avcodec_free_context, it takes the pointer's address and nulls it.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_packet_free(void** pkt);
		#endregion

		#region bsf.h
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVBitStreamFilter* av_bsf_iterate(void** opaque);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void* av_bsf_list_alloc();
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_bsf_list_free(void** lst);
		/// <summary>
		/// Appends the filter named by bsf_name to the list; options works as in avcodec_open2.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_bsf_list_append2(void* lst, sbyte* bsf_name, void** options);
		#endregion

		#region avcodec.h parsers
		/// <summary>
		/// Uses the same null-started cursor as av_bsf_iterate, yielding parsers.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVCodecParser* av_parser_iterate(void** opaque);
		#endregion
	}
	#endregion
}
