/*
 * Encodes one video frame and one block of audio samples into packets, then checks the bytes,
 * timestamps and flags that come out, along with the settings Open rejects. The helpers, which
 * WriteFileTests shares, build a stream on a format context, open the raw video encoder on it and
 * fill a YUV420P picture. A codec context must be configured, and Open must return 0, before
 * Encode is called. Encode returns the packet size or a negative code.
 */
using System;
using Xunit;

namespace FFMpegNetTests
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVFormat;
    using FFMpegNet.AVUtil;

    public unsafe class EncodeTests
    {
        internal static byte[] Bytes(AVPacket packet)
        {
            // Copies exactly Size bytes from the packet's native data, so assertions compare
            // managed arrays.
            return new ReadOnlySpan<byte>(packet._avPacket->data, packet.Size).ToArray();
        }

        internal static AVVideoFrame Picture(int width, int height, byte seed)
        {
            var frame = new AVVideoFrame(AVPixelFormat.YUV420P, width, height);
            // Writes width*height*3/2 bytes starting at plane 0, which reaches the U and V planes
            // because the frame keeps its planes back to back. For 4x2 that is 8 luma plus 2+2
            // chroma = 12 bytes, each set to seed plus its index.
            for (int i = 0; i < width * height * 3 / 2; i++)
                frame._avFrame->data[0][i] = (byte) (seed + i);
            return frame;
        }

        internal static AVVideoCodecContext VideoStream(AVFormatContext ctx, int width, int height)
        {
            var codec = AVCodec.FindEncoder(AVCodecID.RAWVIDEO);
            // The stream builds its codec context from the codec's media type, so a video encoder
            // yields an AVVideoCodecContext here.
            var video = (AVVideoCodecContext) new AVStream(ctx, codec).Codec;
            video.Width = width;
            video.Height = height;
            video.AVPixelFormat = AVPixelFormat.YUV420P;
            // Open fails without width, height and pixel format (see
            // OpenRefusesSettingsTheCodecCannotTake), so all of them are set before it.
            video.TimeBase = new AVRational(1, 25);
            Assert.Equal(0, video.Open(codec));
            return video;
        }

        public EncodeTests()
        {
            AVCodec.RegisterAll();
        }

        [Fact]
        public void VideoContextEncodesAFrameIntoAPacket()
        {
            var video = VideoStream(new AVFormatContext(), 4, 2);
            Assert.Equal((4, 2, AVPixelFormat.YUV420P, AVMediaType.VIDEO, AVCodecID.RAWVIDEO),
                (video.Width, video.Height, video.AVPixelFormat, video.MediaType, video.CodecID));
            Assert.Equal(25, video.TimeBase.Denominator);

            // Taken before encoding; its CodedFrameNumber is read after Encode, which shows the
            // coded frame follows later encodes.
            var coded = video.GetCodedFrame();
            var frame = Picture(4, 2, 10);
            frame.Pts = 3;
            using (var packet = new AVPacket())
            {
                // Raw video copies the picture unchanged, so the packet is 12 bytes, carries the
                // frame's Pts of 3 and is marked as a key frame.
                Assert.Equal(12, video.Encode(packet, frame));
                Assert.Equal(1, coded.CodedFrameNumber);
                Assert.Equal(new ReadOnlySpan<byte>(frame._avFrame->data[0], 12).ToArray(), Bytes(packet));
                Assert.Equal(3, packet.Pts);
                Assert.Equal(AVPKTFLAG.KEY, packet.Flags);
                Assert.Equal(1, video.FrameNumber);

                video.Close();
                // After Close the context refuses to encode and returns a negative code instead of
                // throwing.
                Assert.True(video.Encode(packet, frame) < 0);
            }
            frame.Release();
        }

        [Fact]
        public void AudioContextEncodesSamplesIntoAPacket()
        {
            var codec = AVCodec.FindEncoder(AVCodecID.PCM_S16LE);
            var audio = (AVAudioCodecContext) new AVStream(new AVFormatContext(), codec).Codec;
            audio.SampleFormat = AVSampleFormat.S16;
            audio.SampleRate = 8000;
            audio.Channels = 2;
            audio.ChannelLayout = 3;
            Assert.Equal(0, audio.Open(codec));
            // Open derives BlockAlign = 2 channels × 2 bytes = 4 and BitRate = 8000 × 2 × 16 =
            // 256000, and keeps the layout that was set before it.
            Assert.Equal((4, 256000, 3L), (audio.BlockAlign, audio.BitRate, audio.ChannelLayout));

            var frame = new AVAudioFrame(AVSampleFormat.S16, 3, 2, 8000);
            for (int i = 0; i < 12; i++)
                frame._avFrame->data[0][i] = (byte) i;
            using (var packet = new AVPacket())
            {
                // 3 samples × 2 channels × 2 bytes = 12 bytes, packed into one plane and copied
                // byte for byte.
                Assert.Equal(12, audio.Encode(packet, frame));
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, Bytes(packet));
                // FreeData drops the payload before disposal, leaving Size at 0.
                packet.FreeData();
                Assert.Equal(0, packet.Size);
            }
            frame.Release();
        }

        [Fact]
        public void OpenRefusesSettingsTheCodecCannotTake()
        {
            var ctx = new AVFormatContext();
            var pcm = AVCodec.FindEncoder(AVCodecID.PCM_S16LE);
            var audio = (AVAudioCodecContext) new AVStream(ctx, pcm).Codec;
            audio.SampleRate = 8000;
            audio.Channels = 1;
            audio.SampleFormat = AVSampleFormat.FLTP;
            // pcm_s16le takes only S16, so a planar float format makes Open fail.
            Assert.True(audio.Open(pcm) < 0);
            audio.SampleFormat = AVSampleFormat.S16;
            // Opening an audio context with a video encoder also fails, even once the sample
            // format is valid.
            Assert.True(audio.Open(AVCodec.FindEncoder(AVCodecID.RAWVIDEO)) < 0);

            var video = (AVVideoCodecContext) new AVStream(ctx, AVCodec.FindEncoder(AVCodecID.RAWVIDEO)).Codec;
            Assert.True(video.Open(AVCodec.FindEncoder(AVCodecID.RAWVIDEO)) < 0);   // no size, no format
            // A stream built for the empty codec gets no codec context at all.
            Assert.Null(new AVStream(ctx, AVCodec.Empty()).Codec);
        }
    }
}
