/*
 * Covers the plain value wrappers. AvSamples is built from arrays of several sample types and can
 * be sliced and joined. AvCodecContext has default values and properties that can be set and read
 * back. AvRational works over a native AVRational struct in place.
 */
using System;
using Multimedia.FFmpeg;
using Xunit;

namespace Multimedia.Tests
{
   public class ValueTests
   {
      [Fact]
      public void SamplesOfEachFormat()
      {
	 var f = new AvSamples(new float[6], 2, 44100);
	 // Int samples default to no particular width; Signed24 is passed here to select 24 bits.
	 var i = new AvSamples(new int[6], 2, 44100, AudioFormat.Signed24);
	 var s = new AvSamples(new short[6], 2, 44100);
	 var b = new AvSamples(new byte[6], 1, 8000);
	 Assert.Equal(new[] { AudioFormat.Float, AudioFormat.Signed24, AudioFormat.Signed16, AudioFormat.Unsigned8 },
	    new[] { f.Format, i.Format, s.Format, b.Format });
	 Assert.Equal(new[] { 32, 24, 16, 8 }, new[] { f.BitsPerSample, i.BitsPerSample, s.BitsPerSample, b.BitsPerSample });
	 // Count is the number of interleaved entries
	 Assert.Equal(new[] { 6, 6, 6, 6 }, new[] { f.Count, i.Count, s.Count, b.Count });
	 Assert.Equal(32, new AvSamples(new int[1], 1, 1, AudioFormat.Signed32).BitsPerSample);
	 Assert.Equal(2, s.Channels);
	 Assert.Equal(44100, s.SampleRate);
      }

      [Fact]
      public void SamplesCutAndJoin()
      {
	 var a = new AvSamples(new short[] { 1, 2, 3, 4 }, 2, 8000);
	 // GetSamples(1, 2) takes two entries starting at entry 1, which are { 2, 3 }.
	 var part = a.GetSamples(1, 2);
	 Assert.Equal(new short[] { 2, 3 }, part.ShortSamples);
	 Assert.Equal(new short[] { 1, 2, 3, 4, 2, 3 }, (a + part).ShortSamples);
	 // Joining requires the same channel count, the same sample rate and a format that can be
	 // joined. Two 8-bit blocks are refused even when channels and rate match.
	 Assert.Throws<ArgumentException>(() => a + new AvSamples(new short[2], 1, 8000));
	 Assert.Throws<ArgumentException>(() => a + new AvSamples(new short[2], 2, 44100));
	 Assert.Throws<ArgumentException>(() => new AvSamples(new byte[2], 2, 8000) + new AvSamples(new byte[2], 2, 8000));
      }

      [Fact]
      public void CodecContextValues()
      {
	 var c = new AvCodecContext();
	 Assert.Equal(CodecType.Unknown, c.Type);
	 Assert.Equal(CodecId.None, c.Id);
	 c.Bitrate = 128000;
	 c.Channels = 2;
	 c.SampleRate = 48000;
	 Assert.Equal(new[] { 128000, 2, 48000 }, new[] { c.Bitrate, c.Channels, c.SampleRate });
	 Assert.Equal(new[] { 0, 0, 0 }, new[] { c.BitrateTolerance, c.Flags, c.SubId });
	 Assert.Equal(MotionEstimation.Zero, c.MotionEstimationMethod);
	 c.Dispose();
      }

      [Fact]
      public unsafe void Rationals()
      {
	 var native = new AVRational { Numerator = 1, Denominator = 25 };
	 // The wrapper reads and writes through the pointer, so changes land in native.
	 var r = new AvRational(&native);
	 Assert.Equal(1, r.Numerator);
	 Assert.Equal(25, r.Denominator);
	 Assert.Equal(40, r.Milliseconds);
	 r.Denominator = 3;
	 Assert.Equal(3, native.Denominator);
	 // 1/3 s is 333.3 ms, and the result is truncated to 333.
	 Assert.Equal(333, r.Milliseconds);
	 AVRational copy;
	 // op_Explicit copies the values into the struct it is given and returns that same pointer.
	 Assert.True(r.op_Explicit(&copy) == &copy);
	 Assert.Equal(3, copy.Denominator);
      }
   }
}
