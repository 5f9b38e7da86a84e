/*
 * Imports the three libswresample calls that create, initialise and free a resampling context;
 * swr_init must run after swr_alloc_set_opts before any conversion.
 */
using System.Runtime.InteropServices;

namespace FFMpegNet.SwResample
{
    /// <summary>
    /// Debian's libswresample; channel layouts are the native bit masks.
    /// </summary>
    internal static unsafe class swresample
    {
        [DllImport("swresample")] internal static extern SwrContext* swr_alloc_set_opts(SwrContext* s, long out_ch_layout, global::AVSampleFormat out_sample_fmt, int out_sample_rate, long in_ch_layout, global::AVSampleFormat in_sample_fmt, int in_sample_rate, int log_offset, void* log_ctx);
        [DllImport("swresample")] internal static extern int swr_init(SwrContext* s);
        /// <summary>
        /// It takes the context's address so it can null the pointer after freeing.
        /// </summary>
        [DllImport("swresample")] internal static extern void swr_free(SwrContext** s);
    }
}
