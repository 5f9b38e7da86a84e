/*
 * Builds one second of interleaved stereo 16-bit samples and encodes them into a file whose format
 * is guessed from the path. It then reopens the file, decodes every packet of its first stream and
 * compares the decoded samples with the originals one by one.
 */
using System;
using System.IO;
using Multimedia.FFmpeg;

// Writes one second of a 440 Hz stereo tone to a wav file through Multimedia.FFmpeg, reads it back
// and prints what it found.
class Program
{
   static void Main(string[] args)
   {
      var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "multimedia-example.wav");
      const int rate = 44100;
      // 44100 frames times 2 channels is 88200 shorts; i / 2 gives both channels of a frame the
      // same value, for example indices 6 and 7 both use sample 3.
      var tone = new short[rate * 2];
      for (int i = 0; i < tone.Length; i++)
	 tone[i] = (short)(8000 * Math.Sin(2 * Math.PI * 440 * (i / 2) / rate));

      var format = AvOutputFormat.GuessOutputFormat(null, path, null);
      Console.WriteLine("format: {0} ({1}, {2})", format.Name, format.LongName, format.MimeType);
      var output = new AvFormatContext(path, format);
      var stream = output.AddAudioStream(format.AudioCodec);
      stream.CodecContext.Channels = 2;
      stream.CodecContext.SampleRate = rate;
      // Stream parameters have to be applied before the header is written.
      output.SetParameters();
      output.WriteHeader();
      foreach (var packet in stream.CodecContext.GetEncoder().Encode(new AvSamples(tone, 2, rate)))
	 output.WritePacket(packet, stream);
      output.WriteTrailer();
      output.Dispose();
      Console.WriteLine("wrote {0}: {1} bytes", path, new FileInfo(path).Length);

      var input = new AvFormatContext(path);
      var s = input.GetStreams()[0];
      var c = s.CodecContext;
      Console.WriteLine("read: {0} stream(s); stream 0: {1} {2}, {3} Hz, {4} channels, {5} samples, time base {6}/{7}",
	 input.GetStreams().Length, c.Type, c.Id, c.SampleRate, c.Channels, s.Duration,
	 s.TimeBase.Numerator, s.TimeBase.Denominator);
      var decoder = c.GetDecoder();
      AvSamples all = null;
      int packets = 0;
      // ReadFrame returns null at the end of input; packets counts every packet read, including
      // packets that yield no samples.
      for (AvPacket p; (p = input.ReadFrame(s)) != null; packets++)
      {
	 AvSamples samples;
	 if (decoder.Decode(p, out samples))
	    all = all == null ? samples : all + samples;
      }
      input.Close();
      bool same = all.Count == tone.Length;
      for (int i = 0; same && i < tone.Length; i++)
	 same = all.ShortSamples[i] == tone[i];
      Console.WriteLine("decoded {0} packets: {1} samples, {2}", packets, all.Count,
	 same ? "equal to those written" : "NOT equal to those written");
   }
}
