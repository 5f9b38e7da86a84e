namespace FFMpegNet.AVCodec
{
    /**
     * A dummy class where FFMpeg constant fields and the like are stored or where more global functions are placed
     */
    public unsafe class AVSampleFormatHelper
    {

        public static int BytesPerSample(AVSampleFormat format)
        {
            // Size of one sample of one channel in bytes.
            return Module1.av_get_bytes_per_sample((global::AVSampleFormat) format);
        }

        public static bool IsPlanar(AVSampleFormat format)
        {
            // Planar formats keep each channel in its own data plane.
            return (Module1.av_sample_fmt_is_planar((global::AVSampleFormat)format) != 0);
        }
    }
}
