/*
 * Wraps a native audio resampling context. The constructor records the output and input channel
 * layouts, sample formats and rates, then asks swr_alloc_set_opts to allocate a context set up
 * with them, and throws if that fails. Init must run before the context converts audio, and its
 * result must be checked. Dispose calls Dispose(true) and suppresses finalization.
 */
using System;
using FFMpegNet.AVCodec;

namespace FFMpegNet.SwResample
{
    public unsafe partial class SwResampleContext:IDisposable
    {
        internal SwrContext* _swrContext;
        internal int out_sample_rate;
        internal int in_sample_rate;
        internal long out_ch_layout;
        internal long in_ch_layout;
        internal FFMpegNet.AVCodec.AVSampleFormat out_sample_fmt;
        internal FFMpegNet.AVCodec.AVSampleFormat in_sample_fmt;

        public SwResampleContext(Int64 out_ch_layout,FFMpegNet.AVCodec.AVSampleFormat out_sample_fmt, int out_sample_rate, Int64 in_ch_layout, FFMpegNet.AVCodec.AVSampleFormat in_sample_fmt, int in_sample_rate)
        {
            this.out_sample_rate = out_sample_rate;
            this.in_sample_rate = in_sample_rate;
            this.out_ch_layout = out_ch_layout;
            this.in_ch_layout = in_ch_layout;
            this.out_sample_fmt = out_sample_fmt;
            this.in_sample_fmt = in_sample_fmt;

            // A null first argument makes swr_alloc_set_opts allocate a fresh context; the
            // trailing 0 and null are the log offset and log context. The casts work only if these
            // enum values match the native ones.
            _swrContext = swresample.swr_alloc_set_opts(null, out_ch_layout, (global::AVSampleFormat)out_sample_fmt, out_sample_rate, in_ch_layout, (global::AVSampleFormat)in_sample_fmt, in_sample_rate, 0, null);
            if (_swrContext == null)
            {
                throw new Exception("Could not allocate SwResampleContext");
            }
        }

        public int Init()
        {
            // Returns swr_init's result unchanged. A negative value means failure, and no
            // exception is raised, so the caller must check it.
            return (swresample.swr_init(_swrContext));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
