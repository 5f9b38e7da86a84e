/*
 * Writes real files through the muxer and checks their bytes: a WAV built from encoded PCM, a raw
 * .yuv stream of encoded frames, a Y4M fed with raw pictures, and the failures along the way. Each
 * file follows one order: pick the output format from the path, add a stream and open its codec,
 * OpenFile, WriteHeader, write the packets, WriteTrailer and CloseFile. The file is then read back
 * and deleted. The raw video helpers come from EncodeTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace FFMpegNetTests
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVFormat;
    using FFMpegNet.AVIO;

    public unsafe class WriteFileTests
    {
        static string TempFile(string extension)
        {
            // A fresh GUID name keeps runs and tests from sharing a file.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        static AVFormatContext Output(string path, string shortName = null)
        {
            var ctx = new AVFormatContext();
            // GuessFormat uses shortName when one is given; otherwise the path's extension picks
            // the muxer.
            ctx.SetOutputFormat(AVOutputFormat.GuessFormat(shortName, path, null));
            return ctx;
        }

        public WriteFileTests()
        {
            AVCodec.RegisterAll();
        }

        [Fact]
        public void WritesAValidWav()
        {
            string path = TempFile(".wav");
            var ctx = Output(path);
            // The codec comes from the format's default audio codec, which is pcm_s16le for wav.
            var codec = AVCodec.FindEncoder(ctx.GetOutputFormat().AudioCodecID);
            var stream = new AVStream(ctx, codec);
            var audio = (AVAudioCodecContext) stream.Codec;
            audio.SampleFormat = AVSampleFormat.S16;
            audio.SampleRate = 8000;
            audio.Channels = 2;
            Assert.Equal(0, audio.Open(codec));
            Assert.Equal(0, ctx.OpenFile(path, AVIO_FLAG.WRITE));
            // The file must be open before WriteHeader, as
            // WritingFailsWithoutFileStreamOrMatchingCodec shows.
            Assert.Equal(0, ctx.WriteHeader());
            var frame = new AVAudioFrame(AVSampleFormat.S16, 4, 2, 8000);
            for (int n = 0; n < 2; n++)
            {
                for (int i = 0; i < 16; i++)
                    frame._avFrame->data[0][i] = (byte) (n * 16 + i);
                using (var packet = new AVPacket())
                {
                    Assert.Equal(16, audio.Encode(packet, frame));
                    // With a single stream, the interleaved write lands packets in the order they
                    // are passed.
                    Assert.Equal(0, ctx.InterleavedWriteFrame(packet));
                }
            }
            Assert.Equal(0, ctx.WriteTrailer());
            Assert.Equal(0, ctx.CloseFile());
            frame.Release();

            byte[] wav = File.ReadAllBytes(path);
            File.Delete(path);
            // A 44-byte header plus 2 packets × 16 bytes of data.
            Assert.Equal(44 + 32, wav.Length);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(wav, 0, 4));
            // The RIFF size counts everything after the first 8 bytes: 76 − 8 = 68.
            Assert.Equal(wav.Length - 8, BitConverter.ToInt32(wav, 4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(wav, 8, 8));
            // PCM tag 1, 2 channels, 8000 Hz, byte rate 8000 × 4 = 32000, block align 4 and 16
            // bits per sample.
            Assert.Equal((1, 2, 8000, 32000, 4, 16), (BitConverter.ToInt16(wav, 20), BitConverter.ToInt16(wav, 22),
                BitConverter.ToInt32(wav, 24), BitConverter.ToInt32(wav, 28), BitConverter.ToInt16(wav, 32), BitConverter.ToInt16(wav, 34)));
            Assert.Equal("data", Encoding.ASCII.GetString(wav, 36, 4));
            // The data chunk length is the 32 sample bytes.
            Assert.Equal(32, BitConverter.ToInt32(wav, 40));
            Assert.Equal(Enumerable.Range(0, 32).Select(i => (byte) i), wav.Skip(44));
            // The stream's time base ends up as 1/8000, and the duration counts 2 × 4 = 8 samples.
            Assert.Equal((1, 8000, 8L), (stream.TimeBase.Numerator, stream.TimeBase.Denominator, stream.Duration));
        }

        [Fact]
        public void WritesRawVideoHoldingTheEncodedPlanes()
        {
            string path = TempFile(".yuv");
            var ctx = Output(path);
            // VideoStream adds the stream to ctx and opens the rawvideo encoder before the file is
            // opened.
            var video = EncodeTests.VideoStream(ctx, 4, 2);
            Assert.Equal(0, ctx.OpenFile(path, AVIO_FLAG.WRITE));
            Assert.Equal(0, ctx.WriteHeader());
            var expected = new MemoryStream();
            for (byte n = 0; n < 2; n++)
            {
                var frame = EncodeTests.Picture(4, 2, (byte) (n * 100));
                using (var packet = new AVPacket())
                {
                    Assert.Equal(12, video.Encode(packet, frame));
                    // The raw format writes packets with no framing, so the file must equal the
                    // packet bytes joined in order.
                    expected.Write(EncodeTests.Bytes(packet));
                    Assert.Equal(0, ctx.WriteFrame(packet));
                }
                frame.Release();
            }
            Assert.Equal(0, ctx.WriteTrailer());
            Assert.Equal(0, ctx.CloseFile());
            Assert.Equal(expected.ToArray(), File.ReadAllBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void WritesAValidY4mFromRawPictures()
        {
            string path = TempFile(".y4m");
            var ctx = Output(path);
            // yuv4mpegpipe is flagged RAWPICTURE, so its packets carry frames rather than encoded
            // bytes.
            Assert.Equal(AVFMT.RAWPICTURE, ctx.GetOutputFormat().Flags & AVFMT.RAWPICTURE);
            EncodeTests.VideoStream(ctx, 4, 2);
            Assert.Equal(0, ctx.OpenFile(path, AVIO_FLAG.WRITE));
            Assert.Equal(0, ctx.WriteHeader());
            var frames = new[] { EncodeTests.Picture(4, 2, 0), EncodeTests.Picture(4, 2, 50) };
            foreach (var frame in frames)
            {
                using (var packet = new AVPacket())
                {
                    // SetData places the frame in the packet instead of encoding it.
                    packet.SetData(frame);
                    Assert.Equal(0, ctx.WriteFrame(packet));
                }
            }
            Assert.Equal(0, ctx.WriteTrailer());
            Assert.Equal(0, ctx.CloseFile());

            var expected = new MemoryStream();
            // The header states the 4x2 size and a 25:1 rate, the inverse of the 1/25 time base
            // that VideoStream sets; after it, each frame is a FRAME line followed by its 12 plane
            // bytes.
            expected.Write(Encoding.ASCII.GetBytes("YUV4MPEG2 W4 H2 F25:1 Ip A0:0 C420jpeg\n"));
            foreach (var frame in frames)
            {
                expected.Write(Encoding.ASCII.GetBytes("FRAME\n"));
                expected.Write(new ReadOnlySpan<byte>(frame._avFrame->data[0], 12));
                // The frames are kept alive until here because their bytes build the expected
                // output.
                frame.Release();
            }
            Assert.Equal(expected.ToArray(), File.ReadAllBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void WritingFailsWithoutFileStreamOrMatchingCodec()
        {
            string path = TempFile(".wav");
            var ctx = Output(path);
            // OpenFile fails when the target directory does not exist, since path names a file
            // that has not been created.
            Assert.True(ctx.OpenFile(Path.Combine(path, "missing", "a.wav"), AVIO_FLAG.WRITE) < 0);
            EncodeTests.VideoStream(ctx, 4, 2);
            Assert.True(ctx.WriteHeader() < 0);               // no file open
            Assert.Equal(0, ctx.OpenFile(path, AVIO_FLAG.WRITE));
            Assert.True(ctx.WriteHeader() < 0);               // wav takes no video stream
            // CloseFile still succeeds after the failed header, so the file can be deleted.
            Assert.Equal(0, ctx.CloseFile());
            File.Delete(path);

            path = TempFile(".yuv");
            ctx = Output(path);
            EncodeTests.VideoStream(ctx, 4, 2);
            Assert.Equal(0, ctx.OpenFile(path, AVIO_FLAG.WRITE));
            Assert.Equal(0, ctx.WriteHeader());
            using (var packet = new AVPacket())
            {
                packet.SetData(EncodeTests.Picture(4, 2, 0));
                // Only stream 0 exists, so an index of 5 makes WriteFrame fail.
                packet.StreamIndex = 5;
                Assert.True(ctx.WriteFrame(packet) < 0);
            }
            Assert.Equal(0, ctx.CloseFile());
            File.Delete(path);
        }
    }
}
