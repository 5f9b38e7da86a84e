/*
 * Gathers the native calls behind the wrappers' value types, frames and utilities that are not in
 * LibAVCodec: memory, error text, sample and pixel formats, channel layouts, logging, CRC, frame
 * and image helpers, libswscale, and two libavcodec helpers. All use the C calling convention,
 * strings cross as NUL-terminated sbyte*, and channel layouts are uint64 bit masks with one bit
 * per channel. Most int results are negative on failure.
 */
using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region Module1
	/// <summary>
	/// Native imports the wrappers call outside the libavcodec and libavformat facades: libavutil,
	/// and the few libavcodec helpers the value types and frames use. Each function is imported
	/// from the library that exports it.
	/// </summary>
	internal static unsafe class Module1
	{
		#region libavutil mem.h
		/// <summary>
		/// Returns zero-filled memory, to be released with av_free or av_freep.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void* av_mallocz(ulong size);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_free(void* ptr);
		/// <summary>
		/// ptr is the address of a pointer; the memory is freed and the pointer set to null, so a
		/// second call does nothing.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_freep(void* ptr);
		#endregion

		#region libavutil error.h
		/// <summary>
		/// Writes a NUL-terminated message into errbuf; a negative return means the code is
		/// unknown, though a generic text is still written.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_strerror(int errnum, sbyte* errbuf, ulong errbuf_size);
		#endregion

		#region libavutil samplefmt.h
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_get_bytes_per_sample(global::AVSampleFormat sample_fmt);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_sample_fmt_is_planar(global::AVSampleFormat sample_fmt);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* av_get_sample_fmt_name(global::AVSampleFormat sample_fmt);
		/// <summary>
		/// A nonzero planar asks for the planar variant and zero for the packed one, so FLT with
		/// planar 1 gives FLTP.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVSampleFormat av_get_alt_sample_fmt(global::AVSampleFormat sample_fmt, int planar);
		/// <summary>
		/// FLTP gives FLT, and a format that is already packed comes back unchanged.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVSampleFormat av_get_packed_sample_fmt(global::AVSampleFormat sample_fmt);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVSampleFormat av_get_planar_sample_fmt(global::AVSampleFormat sample_fmt);
		/// <summary>
		/// An unknown name returns AV_SAMPLE_FMT_NONE.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVSampleFormat av_get_sample_fmt(sbyte* name);
		#endregion

		#region libavutil channel_layout.h
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_get_channel_layout_nb_channels(ulong channel_layout);
		/// <summary>
		/// A name such as "stereo" returns its mask, and an unknown name returns 0.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern ulong av_get_channel_layout(sbyte* name);
		/// <summary>
		/// channel is a single-bit mask; the result is negative when that bit is not in the layout.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_get_channel_layout_channel_index(ulong channel_layout, ulong channel);
		/// <summary>
		/// Returns the bit of the index-th channel, counting from the lowest set bit, or 0 when
		/// index is past the last channel.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern ulong av_channel_layout_extract_channel(ulong channel_layout, int index);
		/// <summary>
		/// Returns a signed long, unlike the other layout calls' ulong.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern long av_get_default_channel_layout(int nb_channels);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* av_get_channel_name(ulong channel);
		/// <summary>
		/// channel must be a single bit; the returned text is static and is not freed.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* av_get_channel_description(ulong channel);
		#endregion

		#region libavutil pixdesc.h
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* av_get_pix_fmt_name(global::AVPixelFormat pix_fmt);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_pix_fmt_count_planes(global::AVPixelFormat pix_fmt);
		/// <summary>
		/// Returns null for an invalid format; the descriptor is static and is not freed.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVPixFmtDescriptor* av_pix_fmt_desc_get(global::AVPixelFormat pix_fmt);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVPixelFormat av_pix_fmt_swap_endianness(global::AVPixelFormat pix_fmt);
		/// <summary>
		/// A nonzero has_alpha also counts loss of alpha; the result is a set of loss flags, 0 when
		/// nothing is lost.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_get_pix_fmt_loss(global::AVPixelFormat dst_pix_fmt, global::AVPixelFormat src_pix_fmt, int has_alpha);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVPixelFormat av_get_pix_fmt(sbyte* name);
		/// <summary>
		/// An unknown name returns a negative value.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_color_space_from_name(sbyte* name);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* av_color_space_name(global::AVColorSpace space);
		#endregion

		#region libavutil log.h
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_log_get_level();
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_log_set_level(int level);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_log_get_flags();
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_log_set_flags(int arg);
		#endregion

		#region libavutil crc.h
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_crc_init(uint* ctx, int le, int bits, uint poly, int ctx_size);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint* av_crc_get_table(AVCRCId_ crc_id);
		/// <summary>
		/// ctx is a table from av_crc_get_table or av_crc_init; crc is the running value, so
		/// passing a previous result continues over more data. No preset or final inversion happens
		/// here, which is why the FFmpeg example program adds both itself.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint av_crc(uint* ctx, uint crc, byte* buffer, ulong length);
		#endregion

		#region libavutil frame.h
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVFrame* av_frame_alloc();
		/// <summary>
		/// Frees the frame and its references, then nulls the pointer passed by address.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_frame_free(void** frame);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVFrame* av_frame_clone(global::AVFrame* src);
		/// <summary>
		/// Drops the frame's buffers but keeps the frame struct for reuse.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_frame_unref(global::AVFrame* frame);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_frame_is_writable(global::AVFrame* frame);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_frame_make_writable(global::AVFrame* frame);
		/// <summary>
		/// dst is overwritten without being released, so it must be unreferenced first; src is
		/// reset afterwards.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_frame_move_ref(global::AVFrame* dst, global::AVFrame* src);
		/// <summary>
		/// Format plus width and height for video, or nb_samples and channel layout for audio, must
		/// be set first; align 0 lets the library choose a default for the current CPU.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_frame_get_buffer(global::AVFrame* frame, int align);
		/// <summary>
		/// Both frames must already have buffers of the same format and size; only the data is
		/// copied, and properties go through av_frame_copy_props.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_frame_copy(global::AVFrame* dst, global::AVFrame* src);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_frame_copy_props(global::AVFrame* dst, global::AVFrame* src);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVBufferRef* av_frame_get_plane_buffer(global::AVFrame* frame, int plane);
		/// <summary>
		/// Returns null if the allocation fails.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVFrameSideData* av_frame_new_side_data(global::AVFrame* frame, AVFrameSideDataType type, long size);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::AVFrameSideData* av_frame_get_side_data(global::AVFrame* frame, AVFrameSideDataType type);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_frame_remove_side_data(global::AVFrame* frame, AVFrameSideDataType type);
		/// <summary>
		/// Points the frame's data at buf without copying, so buf must outlive the frame, and
		/// nb_samples must already be set on the frame.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int avcodec_fill_audio_frame(global::AVFrame* frame, int nb_channels, global::AVSampleFormat sample_fmt, byte* buf, int buf_size, int align);
		#endregion

		#region libavutil imgutils.h
		/// <summary>
		/// Fills one pointer and one linesize per plane, all inside a single block that starts at
		/// pointers[0] and is freed with av_freep; returns the size or a negative error.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_image_alloc(byte** pointers, int* linesizes, int w, int h, global::AVPixelFormat pix_fmt, int align);
		/// <summary>
		/// An align of 1 gives the tightly packed size: rgb24 at 64x48 is 64 * 3 * 48 = 9216 bytes.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_image_get_buffer_size(global::AVPixelFormat pix_fmt, int width, int height, int align);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_image_get_linesize(global::AVPixelFormat pix_fmt, int width, int plane);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_image_fill_linesizes(int* linesizes, global::AVPixelFormat pix_fmt, int width);
		/// <summary>
		/// Returns 0 when the dimensions are usable and a negative value otherwise.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_image_check_size(uint w, uint h, int log_offset, void* log_ctx);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int av_image_check_sar(uint w, uint h, global::AVRational sar);
		/// <summary>
		/// Copies height rows of bytewidth bytes, stepping each side by its own linesize, so
		/// padding beyond bytewidth is left untouched.
		/// </summary>
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void av_image_copy_plane(byte* dst, int dst_linesize, byte* src, int src_linesize, int bytewidth, int height);
		#endregion

		#region libswscale swscale.h
		/// <summary>
		/// Returns null when the conversion cannot be set up; the context stays opaque as void*.
		/// </summary>
		[DllImport("swscale", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void* sws_getContext(int srcW, int srcH, global::AVPixelFormat srcFormat, int dstW, int dstH, global::AVPixelFormat dstFormat, int flags, void* srcFilter, void* dstFilter, double* param);
		/// <summary>
		/// srcSlice and dst point to arrays of plane pointers with one stride each; the result is
		/// the output slice height.
		/// </summary>
		[DllImport("swscale", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int sws_scale(void* c, byte** srcSlice, int* srcStride, int srcSliceY, int srcSliceH, byte** dst, int* dstStride);
		[DllImport("swscale", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void sws_freeContext(void* swsContext);
		#endregion

		#region libavcodec utils
		/// <summary>
		/// Returns 0 when the pixel format has no associated codec tag.
		/// </summary>
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint avcodec_pix_fmt_to_codec_tag(global::AVPixelFormat pix_fmt);
		#endregion
	}
	#endregion
}
