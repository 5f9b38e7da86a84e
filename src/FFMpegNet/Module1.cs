/*
 * Declares the native entry points that the FFMpegNet wrappers call, grouped by the library that
 * exports them. Codec and format calls come from the "ffmpeg-2013" library, a few helpers from
 * "avutil", and raw allocation from "libc". The global:: prefix picks the top-level native struct
 * types, because inside FFMpegNet those names resolve to the wrapper namespaces such as
 * FFMpegNet.AVCodec. Strings pass as NUL-terminated sbyte*, and the int results are negative on
 * failure.
 */
using System.Runtime.InteropServices;

namespace FFMpegNet
{
    /// <summary>
    /// The native functions of libavcodec/libavformat 55 come from the stand-in libffmpeg-2013.so;
    /// those libavutil still has unchanged come from Debian's libavutil, malloc and free from libc.
    /// </summary>
    internal static unsafe class Module1
    {
        /// <summary>
        /// Every libavcodec and libavformat import names this one library.
        /// </summary>
        private const string Stub = "ffmpeg-2013";

        #region libavcodec
        [DllImport(Stub)] internal static extern void avcodec_register_all();
        /// <summary>
        /// Passing null returns the first registered codec, passing a codec returns the one after
        /// it, and null comes back after the last.
        /// </summary>
        [DllImport(Stub)] internal static extern global::AVCodec* av_codec_next(global::AVCodec* c);
        [DllImport(Stub)] internal static extern global::AVCodec* avcodec_find_encoder(global::AVCodecID id);
        /// <summary>
        /// options points to a dictionary pointer, or is null when there are no options.
        /// </summary>
        [DllImport(Stub)] internal static extern int avcodec_open2(global::AVCodecContext* avctx, global::AVCodec* codec, void** options);
        [DllImport(Stub)] internal static extern int avcodec_close(global::AVCodecContext* avctx);
        [DllImport(Stub)] internal static extern void avcodec_flush_buffers(global::AVCodecContext* avctx);
        [DllImport(Stub)] internal static extern int avcodec_encode_video2(global::AVCodecContext* avctx, global::AVPacket* avpkt, global::AVFrame* frame, int* got_packet_ptr);
        /// <summary>
        /// got_packet_ptr is set nonzero only when avpkt received output.
        /// </summary>
        [DllImport(Stub)] internal static extern int avcodec_encode_audio2(global::AVCodecContext* avctx, global::AVPacket* avpkt, global::AVFrame* frame, int* got_packet_ptr);
        [DllImport(Stub)] internal static extern global::AVFrame* avcodec_alloc_frame();
        [DllImport(Stub)] internal static extern int avpicture_alloc(AVPicture* picture, global::AVPixelFormat pix_fmt, int width, int height);
        [DllImport(Stub)] internal static extern void avpicture_free(AVPicture* picture);
        [DllImport(Stub)] internal static extern void av_free_packet(global::AVPacket* pkt);
        [DllImport(Stub)] internal static extern void delete(void* ptr);
        [DllImport(Stub)] internal static extern AVResampleContext* av_resample_init(int out_rate, int in_rate, int filter_length, int log2_phase_count, int linear, double cutoff);
        [DllImport(Stub)] internal static extern void av_resample_close(AVResampleContext* c);
        #endregion

        #region libavformat
        /// <summary>
        /// Uses the same null-to-first iteration scheme as av_codec_next.
        /// </summary>
        [DllImport(Stub)] internal static extern global::AVOutputFormat* av_oformat_next(global::AVOutputFormat* f);
        /// <summary>
        /// Any of the three strings may be null; FFMpegNet.Example passes only the filename.
        /// </summary>
        [DllImport(Stub)] internal static extern global::AVOutputFormat* av_guess_format(sbyte* short_name, sbyte* filename, sbyte* mime_type);
        [DllImport(Stub)] internal static extern global::AVCodecID av_codec_get_id(AVCodecTag** tags, uint index);
        [DllImport(Stub)] internal static extern global::AVFormatContext* avformat_alloc_context();
        /// <summary>
        /// On success the opened context is written through s.
        /// </summary>
        [DllImport(Stub)] internal static extern int avio_open(AVIOContext** s, sbyte* url, int flags);
        [DllImport(Stub)] internal static extern int avio_close(AVIOContext* s);
        [DllImport(Stub)] internal static extern int avformat_write_header(global::AVFormatContext* s, void** options);
        [DllImport(Stub)] internal static extern int av_write_frame(global::AVFormatContext* s, global::AVPacket* pkt);
        [DllImport(Stub)] internal static extern int av_interleaved_write_frame(global::AVFormatContext* s, global::AVPacket* pkt);
        [DllImport(Stub)] internal static extern int av_write_trailer(global::AVFormatContext* s);
        #endregion

        #region libavutil and libc
        [DllImport("avutil")] internal static extern void av_free(void* ptr);
        [DllImport("avutil")] internal static extern int av_sample_fmt_is_planar(global::AVSampleFormat sample_fmt);
        [DllImport("avutil")] internal static extern int av_get_bytes_per_sample(global::AVSampleFormat sample_fmt);
        /// <summary>
        /// nuint matches the width of size_t on every platform.
        /// </summary>
        [DllImport("libc")] internal static extern byte* malloc(nuint size);
        [DllImport("libc")] internal static extern void free(void* ptr);
        #endregion
    }

    internal static unsafe class avformat
    {
        /// <summary>
        /// The library name repeats Stub's value, so this import loads the same library as Module1.
        /// </summary>
        [DllImport("ffmpeg-2013")] internal static extern global::AVStream* avformat_new_stream(global::AVFormatContext* s, global::AVCodec* c);
    }
}
