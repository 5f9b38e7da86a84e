/*
 * Checks how frames allocate their planes from format and size, how audio frames validate their
 * arguments, and the reference counting that frees the native frame. AddRef and Release adjust a
 * count, the Release that balances the last AddRef frees the native frame and sets _avFrame to
 * null, and objCount tracks how many frames are live.
 */
using System;
using Xunit;

namespace FFMpegNetTests
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVUtil;

    public unsafe class FrameTests
    {
        [Fact]
        public void VideoFrameHasThePlanesOfItsFormatAndSize()
        {
            var frame = new AVVideoFrame(AVPixelFormat.YUV420P, 8, 4);
            Assert.Equal(8, frame.Width);
            Assert.Equal(4, frame.Height);
            Assert.Equal(AVPixelFormat.YUV420P, frame.AVPixelFormat);
            // For an 8x4 YUV420P frame the luma line is 8 bytes and each chroma line is half of
            // that, 4; there is no fourth plane.
            Assert.Equal(new[] { 8, 4, 4, 0 }, new[] { frame.GetLineSize(0), frame.GetLineSize(1), frame.GetLineSize(2), frame.GetLineSize(3) });
            Assert.Equal(16, frame.Size);
            // The planes share one buffer, so V starts after 8×4 luma bytes and 4×2 U bytes, 40
            // bytes in.
            Assert.True(frame._avFrame->data[2] - frame._avFrame->data[0] == 8 * 4 + 4 * 2);
            // Plane index 8 is past the last plane and throws, while index 3 simply gives 0.
            Assert.Throws<ArgumentException>(() => frame.GetLineSize(8));
            frame.Release();
            // A zero width is rejected at construction.
            Assert.Throws<ArgumentException>(() => new AVVideoFrame(AVPixelFormat.YUV420P, 0, 4));
        }

        [Fact]
        public void AudioFrameLineSizesArePerPlane()
        {
            var packed = new AVAudioFrame(AVSampleFormat.S16, 1024, 2, 44100);
            // Packed S16 puts every channel in plane 0: 1024 samples × 2 channels × 2 bytes =
            // 4096, and plane 1 stays empty.
            Assert.Equal(4096, packed.GetLineSize(0));
            Assert.Equal(0, packed.GetLineSize(1));
            Assert.Equal((1024, 44100, 2, AVSampleFormat.S16), (packed.NumberOfSamples, packed.SampleRate, packed.Channels, packed.SampleFormat));

            var planar = new AVAudioFrame(AVSampleFormat.FLTP, 1024, 2, 44100);
            // Planar float gives one plane per channel, each 1024 × 4 bytes = 4096, and leaves
            // later plane pointers null.
            Assert.Equal(new[] { 4096, 4096, 0 }, new[] { planar.GetLineSize(0), planar.GetLineSize(1), planar.GetLineSize(2) });
            Assert.True(planar._avFrame->data[1] != null && planar._avFrame->data[2] == null);
            packed.Release();
            planar.Release();
        }

        [Fact]
        public void AudioFrameChecksItsArguments()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new AVAudioFrame(AVSampleFormat.S16, 0, 2, 44100));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AVAudioFrame(AVSampleFormat.S16, 16, 0, 44100));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AVAudioFrame(AVSampleFormat.S16, 16, 2, 0));
            // Planar formats need one plane per channel, so 9 planar channels fail while 8 (used
            // below) pass; packed S16 with 9 channels still fits in one plane.
            Assert.Throws<ArgumentOutOfRangeException>(() => new AVAudioFrame(AVSampleFormat.S16P, 16, 9, 44100));
            new AVAudioFrame(AVSampleFormat.S16, 16, 9, 44100).Release();
        }

        [Fact]
        public void ReleaseFreesTheFrameWhenTheLastReferenceGoes()
        {
            int before = AVFrame.objCount;
            // Each construction raises objCount by one.
            AVFrame[] frames = { new AVAudioFrame(AVSampleFormat.S16P, 64, 8, 8000), new AVVideoFrame(AVPixelFormat.RGB24, 4, 4) };
            Assert.Equal(before + 2, AVFrame.objCount);
            foreach (var frame in frames)
            {
                // Two AddRef calls balanced by two Release calls: the first Release leaves the
                // native frame alive, and the second frees it and nulls _avFrame.
                frame.AddRef();
                frame.AddRef();
                frame.Release();
                Assert.True(frame._avFrame != null);
                frame.Release();
                Assert.True(frame._avFrame == null);
            }
            Assert.Equal(before, AVFrame.objCount);
        }

        [Fact]
        public void DisposeWithReferencesLeftThrows()
        {
            var frame = new AVVideoFrame(AVPixelFormat.GRAY8, 2, 2);
            frame.AddRef();
            // Dispose refuses while an added reference is outstanding, and succeeds after the
            // matching Release.
            Assert.Throws<Exception>(() => frame.Dispose());
            frame.Release();
            frame.Dispose();
        }
    }
}
