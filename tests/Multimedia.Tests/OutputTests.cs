/*
 * Tests writing media through AvFormatContext: samples are encoded into a WAV file, Y4M packets
 * are copied into a raw video file, and calls made out of order or with wrong input are checked.
 * The successful writes add a stream, then call SetParameters, WriteHeader, WritePacket for each
 * packet and WriteTrailer, in that order. Expected bytes come from the Media helpers.
 */
using System;
using System.IO;
using System.Linq;
using Multimedia.FFmpeg;
using Xunit;

namespace Multimedia.Tests
{
   public class OutputTests
   {
      /// <summary>
      /// Writes stereo 8000 Hz PCM_S16LE, with the container guessed from the path's extension.
      /// </summary>
      static void WriteWav(string path, short[] samples)
      {
	 using var output = new AvFormatContext(path, AvOutputFormat.GuessOutputFormat(null, path, null));
	 var stream = output.AddAudioStream(CodecId.PCM_S16LE);
	 var c = stream.CodecContext;
	 c.Channels = 2;
	 c.SampleRate = 8000;
	 c.Bitrate = 256000;
	 // Reads the three settings back to check the codec context keeps what was assigned.
	 Assert.Equal(new[] { 2, 8000, 256000 }, new[] { c.Channels, c.SampleRate, c.Bitrate });
	 output.SetParameters();
	 output.WriteHeader();
	 foreach (var packet in c.GetEncoder().Encode(new AvSamples(samples, 2, 8000)))
	    output.WritePacket(packet, stream);
	 output.WriteTrailer();
	 // closed inside using: Dispose leaves the freed context alone
	 output.Close();
      }

      [Fact]
      public void WritesAWavHoldingTheSamples()
      {
	 var path = Media.Temp("out.wav");
	 WriteWav(path, Media.Samples);
	 Assert.Equal(Media.Wav(Media.Samples, 2, 8000), File.ReadAllBytes(path));
      }

      [Fact]
      public void WritingOverALongerFileLeavesNoTail()
      {
	 var path = Media.Temp("out.wav", new byte[100000]);
	 WriteWav(path, Media.Samples);
	 // The expected length is a 44-byte header plus 12000 data bytes, so the 100000 bytes written
	 // first must be cut off rather than partly overwritten.
	 Assert.Equal(44 + 12000, new FileInfo(path).Length);
      }

      [Fact]
      public void CopiesY4mPacketsIntoRawvideo()
      {
	 var input = new AvFormatContext(new MemoryStream(Media.Y4m()));
	 var inStream = input.GetStreams()[0];
	 var path = Media.Temp("out.yuv");
	 var output = new AvFormatContext(path, AvOutputFormat.GuessOutputFormat(null, path, null));
	 var outStream = output.AddVideoStream(inStream.CodecContext.Id);
	 Assert.Equal(CodecType.Video, outStream.CodecContext.Type);
	 Assert.Equal(CodecId.RawVideo, output.GetStreams()[0].CodecContext.Id);
	 output.SetParameters();
	 output.WriteHeader();
	 for (AvPacket p; (p = input.ReadFrame(inStream)) != null; )
	 {
	    p.StreamIndex = 1; // as from an input's second stream: it goes to outStream all the same
	    output.WritePacket(p, outStream);
	 }
	 output.WriteTrailer();
	 // The output is disposed before the file is read back, and its frames must equal all Y4M
	 // frames joined in order.
	 output.Dispose();
	 input.Close();
	 Assert.Equal(Media.Frames.SelectMany(f => f), File.ReadAllBytes(path));
      }

      [Fact]
      public void WriteRulesAreKept()
      {
	 var path = Media.Temp("bad.wav");
	 var wav = AvOutputFormat.GuessOutputFormat("wav", null, null);
	 // a packet before the header
	 var output = new AvFormatContext(path, wav);
	 var stream = output.AddAudioStream(CodecId.PCM_S16LE);
	 Assert.Throws<Exception>(() => output.WritePacket(new AvPacket(), stream));
	 output.Dispose();
	 // wav holds one pcm_s16le stream only
	 output = new AvFormatContext(Media.Temp("bad.wav"), wav);
	 output.AddVideoStream(CodecId.RawVideo);
	 Assert.Throws<Exception>(() => output.WriteHeader());
	 // a trailer after it, as a finally writes one, is harmless
	 output.WriteTrailer();
	 output.Dispose();
	 // encoding needs 16-bit samples; an encoder of its own opens with the samples' channels and rate
	 var encoder = wav.CreateAudioEncoder();
	 Assert.Throws<ArgumentException>(() => encoder.Encode(new AvSamples(new float[4], 2, 8000)));
	 // One mono call gives one packet whose data is each sample as two little-endian bytes: 1
	 // gives 1,0; -2 gives 254,255; 256 gives 0,1.
	 var packet = Assert.Single(encoder.Encode(new AvSamples(new short[] { 1, -2, 256 }, 1, 8000)));
	 Assert.Equal(new byte[] { 1, 0, 254, 255, 0, 1 }, packet.Data);
	 Assert.Null(AvCodec.FindEncoder(CodecId.RawVideo));
      }
   }
}
