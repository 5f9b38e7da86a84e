/*
 * Builds small WAV and Y4M files byte by byte for the reading tests, and names unique temp files.
 * Samples and Frames hold the expected content, so tests can compare decoded output against them.
 * The assembly attribute makes every test in the assembly run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Multimedia.Tests
{
   // Small media files written by hand, so that reading is tested apart from the library's muxers.
   static class Media
   {
      /// <summary>
      /// Values step by 7 from -20000 to 21993, which stays within the range of short.
      /// </summary>
      public static readonly short[] Samples = Enumerable.Range(0, 6000).Select(i => (short)(i * 7 - 20000)).ToArray();

      public static byte[] Wav(short[] samples, int channels, int rate)
      {
	 var m = new MemoryStream();
	 var w = new BinaryWriter(m);
	 w.Write(Encoding.ASCII.GetBytes("RIFF"));
	 // The RIFF size counts everything after this field: 36 header bytes plus the data bytes. The
	 // whole header is 44 bytes.
	 w.Write(36 + samples.Length * 2);
	 w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
	 w.Write(16); w.Write((short)1); w.Write((short)channels); w.Write(rate);
	 // Byte rate and block align assume 2 bytes per sample for each channel.
	 w.Write(rate * channels * 2); w.Write((short)(channels * 2)); w.Write((short)16);
	 w.Write(Encoding.ASCII.GetBytes("data"));
	 w.Write(samples.Length * 2);
	 foreach (var s in samples)
	    w.Write(s);
	 return m.ToArray();
      }

      // Two 4x2 4:2:0 pictures: 8 bytes of Y, then 2 of U and 2 of V each.
      public static readonly byte[][] Frames =
      {
	 new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 100, 101, 200, 201 },
	 new byte[] { 9, 10, 11, 12, 13, 14, 15, 16, 102, 103, 202, 203 },
      };

      public static byte[] Y4m()
      {
	 var m = new MemoryStream();
	 var header = Encoding.ASCII.GetBytes("YUV4MPEG2 W4 H2 F25:1 Ip A1:1 C420jpeg\n");
	 m.Write(header, 0, header.Length);
	 foreach (var f in Frames)
	 {
	    // Each picture follows a "FRAME\n" marker of 6 bytes.
	    m.Write(Encoding.ASCII.GetBytes("FRAME\n"), 0, 6);
	    m.Write(f, 0, f.Length);
	 }
	 return m.ToArray();
      }

      /// <summary>
      /// The GUID keeps the names unique. With no content the file is never created, which gives a
      /// path that does not exist.
      /// </summary>
      public static string Temp(string name, byte[] content = null)
      {
	 var path = Path.Combine(Path.GetTempPath(), "mm-" + Guid.NewGuid().ToString("N") + "-" + name);
	 if (content != null)
	    File.WriteAllBytes(path, content);
	 return path;
      }
   }
}
