/*
 * Reads hand-made WAV and Y4M data through AvFormatContext. Sources are a file path, a seekable
 * MemoryStream, and a stream that cannot seek and returns at most 7 bytes per read. Each test
 * opens the input, takes its streams, and pulls packets with ReadFrame until it returns null. Some
 * tests also decode the packets and compare the result with the samples or planes that Media
 * wrote. The remaining checks cover releasing the file or stream on Close and Dispose, and the
 * exceptions thrown when opening fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Multimedia.FFmpeg;
using Xunit;

namespace Multimedia.Tests
{
   public class InputTests
   {
      [Fact]
      public void OpensAPathAndListsItsStreams()
      {
	 var path = Media.Temp("a.wav", Media.Wav(Media.Samples, 2, 8000));
	 var input = new AvFormatContext(path);
	 Assert.Equal("stream:" + path, input.Filename);
	 var streams = input.GetStreams();
	 var s = Assert.Single(streams);
	 Assert.Equal(0, s.Index);
	 Assert.Equal(0, s.Id);
	 Assert.Equal(0, s.StartTime);
	 // 6000 interleaved samples over 2 channels make 3000 sample frames, counted in the 1/8000
	 // time base.
	 Assert.Equal(3000, s.Duration);
	 Assert.Equal(1, s.TimeBase.Numerator);
	 Assert.Equal(8000, s.TimeBase.Denominator);
	 Assert.Equal(CodecType.Audio, s.CodecContext.Type);
	 Assert.Equal(CodecId.PCM_S16LE, s.CodecContext.Id);
	 Assert.Equal(2, s.CodecContext.Channels);
	 Assert.Equal(8000, s.CodecContext.SampleRate);
	 Assert.Equal("FormatContext", input.ToString());
	 input.Close();
	 // closing closed the file: nothing holds it any more, and it opens again
	 new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
	 new AvFormatContext(path).Dispose();
	 // so does disposing
	 new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
	 new AvFormatContext(path).Dispose();
      }

      [Fact]
      public void OpensADotNetStream()
      {
	 var stream = new MemoryStream(Media.Y4m());
	 var input = new AvFormatContext(stream);
	 Assert.Same(stream, input.IOStream);
	 // A stream has no path, so the name is "stream:" followed by a 36-character GUID string.
	 Assert.Matches("^stream:[0-9a-f-]{36}$", input.Filename);
	 var s = Assert.Single(input.GetStreams());
	 var c = s.CodecContext;
	 Assert.Equal(CodecType.Video, c.Type);
	 Assert.Equal(CodecId.RawVideo, c.Id);
	 Assert.Equal(4, c.Width);
	 Assert.Equal(2, c.Height);
	 Assert.Equal((int)FrameFormat.PlanarYUV420, c.PictureFormat);
	 // The Y4M header's frame rate of 25 gives a time base of 1/25, which is 40 ms.
	 Assert.Equal(40, s.TimeBase.Milliseconds);
	 input.Close();
	 // A second Close is harmless, and the MemoryStream ends up disposed.
	 input.Close();
	 Assert.False(stream.CanRead);
      }

      [Fact]
      public void ReadsPacketsThenNull()
      {
	 // a stream that cannot seek, as a pipe, giving a few bytes a read
	 var input = new AvFormatContext(new ForwardOnly(Media.Wav(Media.Samples, 1, 8000)));
	 var s = input.GetStreams()[0];
	 var packets = new List<AvPacket>();
	 for (AvPacket p; (p = input.ReadFrame(s)) != null; )
	    packets.Add(p);
	 Assert.Null(input.ReadFrame(s));
	 // 6000 mono samples arrive in packets of 2048, 2048 and 1904 samples. That is 4096 + 4096 +
	 // 3808 = 12000 bytes, with timestamps 0, 2048 and 4096.
	 Assert.Equal(new long[] { 0, 2048, 4096 }, packets.Select(p => p.PresentationTime));
	 Assert.All(packets, p => Assert.Equal(0, p.StreamIndex));
	 Assert.Equal(12000, packets.Sum(p => p.Length));
	 var bytes = packets.SelectMany(p => p.Data).ToArray();
	 // The packets together hold the data chunk exactly, which is the file without its 44-byte
	 // header.
	 Assert.Equal(Media.Wav(Media.Samples, 1, 8000).Skip(44), bytes);
	 input.Close();
      }

      class ForwardOnly : MemoryStream
      {
	 public ForwardOnly(byte[] bytes) : base(bytes) { }
	 public override bool CanSeek => false;
	 public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 7));
      }

      [Fact]
      public void DecodesAudioToTheSamplesWritten()
      {
	 var input = new AvFormatContext(new MemoryStream(Media.Wav(Media.Samples, 2, 8000)));
	 var s = input.GetStreams()[0];
	 var decoder = s.CodecContext.GetDecoder();
	 AvSamples all = null;
	 for (AvPacket p; (p = input.ReadFrame(s)) != null; )
	 {
	    Assert.True(decoder.Decode(p, out AvSamples samples));
	    // The + operator joins the decoded sample blocks in order.
	    all = all == null ? samples : all + samples;
	 }
	 Assert.Equal(Media.Samples, all.ShortSamples);
	 Assert.Equal(2, all.Channels);
	 Assert.Equal(8000, all.SampleRate);
	 input.Close();
      }

      [Fact]
      public unsafe void DecodesVideoToTheFramesPlanes()
      {
	 var input = new AvFormatContext(new MemoryStream(Media.Y4m()));
	 var s = input.GetStreams()[0];
	 var decoder = s.CodecContext.GetDecoder();
	 foreach (var expected in Media.Frames)
	 {
	    var packet = input.ReadFrame(s);
	    Assert.True(decoder.Decode(packet, out AvFrame frame));
	    Assert.Equal(new System.Drawing.Size(4, 2), frame.Size);
	    Assert.Equal(FrameFormat.PlanarYUV420, frame.Format);
	    var picture = frame.op_Explicit();
	    // A 4x2 4:2:0 picture has a luma row of 4 bytes and chroma rows of 2, with no padding.
	    Assert.Equal(new[] { 4, 2, 2 }, new[] { picture->Linesize[0], picture->Linesize[1], picture->Linesize[2] });
	    var planes = new Span<byte>(picture->Data0, 8).ToArray().Concat(new Span<byte>(picture->Data1, 2).ToArray())
	       .Concat(new Span<byte>(picture->Data2, 2).ToArray());
	    Assert.Equal(expected, planes);
	 }
	 // After the two frames written by Media.Y4m the input is exhausted.
	 Assert.Null(input.ReadFrame(s));
	 input.Close();
      }

      [Fact]
      public void OpenFailuresThrow()
      {
	 // the callback's exception comes back to the caller
	 Assert.Throws<FileNotFoundException>(() => new AvFormatContext(Media.Temp("missing.wav")));
	 // no demuxer knows the content
	 Assert.Throws<IOException>(() => new AvFormatContext(new MemoryStream(new byte[100])));
	 // a wav that is not 16-bit PCM
	 var wav = Media.Wav(Media.Samples, 1, 8000);
	 // Byte 20 is the format-code field, where Wav wrote 1; changing it makes the file something
	 // other than 16-bit PCM.
	 wav[20] = 3;
	 Assert.Throws<IOException>(() => new AvFormatContext(new MemoryStream(wav)));
      }
   }
}
