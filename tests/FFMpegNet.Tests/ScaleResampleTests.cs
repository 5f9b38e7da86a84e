/*
 * Exercises the pixel scaler and the two audio resampling contexts. SwScaler converts whole frames
 * between pixel formats and rejects NONE formats at construction. SwResampleContext and
 * ResampleContext allocate native state that Dispose frees and nulls, and a second Dispose is
 * allowed.
 */
using System;
using Xunit;

namespace FFMpegNetTests
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVUtil;
    using FFMpegNet.SwResample;
    using FFMpegNet.SwScale;

    public unsafe class ScaleResampleTests
    {
        [Fact]
        public void SwScalerConvertsRgbToYuv()
        {
            var rgb = new AVVideoFrame(AVPixelFormat.RGB24, 8, 8);
            var yuv = new AVVideoFrame(AVPixelFormat.YUV420P, 8, 8);
            for (int i = 0; i < 8 * 8 * 3; i++)
                rgb._avFrame->data[0][i] = (byte) (i % 3 == 0 ? 255 : 0);   // red: Y 16 + 0.257 * 255
            using (var scaler = new SwScaler(8, 8, AVPixelFormat.RGB24, 8, 8, AVPixelFormat.YUV420P, SWS_Flag.BILINEAR))
                Assert.Equal(8, scaler.Scale(rgb, 0, 8, yuv));
            for (int i = 0; i < 8 * 8; i++)
                Assert.Equal(81, yuv._avFrame->data[0][i]);
            // The matching chroma formulas give U ≈ 128 − 0.148 × 255 ≈ 90 and V ≈ 128 + 0.439 ×
            // 255 ≈ 240, one sample per 2x2 block.
            Assert.Equal((90, 240), (yuv._avFrame->data[1][0], yuv._avFrame->data[2][0]));
            rgb.Release();
            yuv.Release();
        }

        [Fact]
        public void SwScalerRejectsUnsupportedFormats()
        {
            Assert.Throws<ArgumentException>(() => new SwScaler(8, 8, AVPixelFormat.NONE, 8, 8, AVPixelFormat.YUV420P, SWS_Flag.BILINEAR));
            Assert.Throws<ArgumentException>(() => new SwScaler(8, 8, AVPixelFormat.RGB24, 8, 8, AVPixelFormat.NONE, SWS_Flag.BILINEAR));
        }

        [Fact]
        public void SwResampleContextInitsAndDisposes()
        {
            var ctx = new SwResampleContext(3, AVSampleFormat.S16, 44100, 4, AVSampleFormat.FLTP, 48000);
            // Init returns 0 once the channel counts, sample formats and rates are accepted.
            Assert.Equal(0, ctx.Init());
            ctx.Dispose();
            Assert.True(ctx._swrContext == null);
            // A second Dispose on the nulled context must not throw.
            ctx.Dispose();

            using (var bad = new SwResampleContext(3, AVSampleFormat.S16, 44100, 4, AVSampleFormat.FLTP, 0))
                Assert.True(bad.Init() < 0);
        }

        [Fact]
        public void ResampleContextConstructsAndDisposes()
        {
            // Construction alone allocates the native context; no separate init step is called.
            var ctx = new ResampleContext(44100, 48000, 16, 10, 0, 0.8);
            Assert.True(ctx._resampleContext != null);
            ctx.Dispose();
            ctx.Dispose();
        }
    }
}
