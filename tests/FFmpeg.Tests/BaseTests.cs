/*
 * Covers the base wrapper layer of the FFmpeg bindings: native memory and strings from AVBase,
 * one-time disposal and the shared reference counter, AVRational comparison, AVRESULT error texts,
 * the AVDictionary wrapper, logging, and CRC tables. Stderr redirects file descriptor 2 into a
 * pipe, so that text printed by the native default log callback can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using FFmpeg;
using Xunit;

namespace FFmpeg.Tests
{
	public class BaseTests
	{
		/// <summary>
		/// Exposes the base class's static s_MemoryReference counter and counts how often Dispose
		/// runs with disposing set to true.
		/// </summary>
		class Counted : AVBase
		{
			public int Disposals;
			public static long References => s_MemoryReference;
			protected override void Dispose(bool disposing) { if (disposing) Disposals++; base.Dispose(disposing); }
		}

		[Fact]
		public void MemoryRoundTripsStringsAndRefusesEmptyBlocks()
		{
			// AllocString stores UTF-8 by default, so non-ASCII letters round-trip through
			// PtrToStringUTF8.
			IntPtr p = AVBase.AllocString("héllo wörld");
			Assert.Equal("héllo wörld", Marshal.PtrToStringUTF8(p));
			AVBase.FreeMemory(p);
			// Passing true stores UTF-16 instead, read back with PtrToStringUni.
			p = AVBase.AllocString("wide", true);
			Assert.Equal("wide", Marshal.PtrToStringUni(p));
			AVBase.FreeMemory(p);
			Assert.Equal(IntPtr.Zero, AVBase.AllocString(null));
			p = AVBase.AllocMemory(16);
			// AllocMemory zeroes the block, so the last 8 of the 16 bytes read as 0.
			Assert.Equal(0L, Marshal.ReadInt64(p, 8));
			AVBase.FreeMemory(p);
			// A zero-byte request throws rather than returning a pointer.
			Assert.Throws<ArgumentOutOfRangeException>(() => AVBase.AllocMemory(0));
		}

		[Fact]
		public void DisposeReleasesTheWrapperOnce()
		{
			var counted = new Counted();
			// Dispose runs the protected override once and clears _Pointer.
			counted.Dispose();
			Assert.Equal(1, counted.Disposals);
			Assert.Equal(IntPtr.Zero, counted._Pointer);

			var dict = new AVDictionary();
			dict["k"] = "v";
			Assert.NotEqual(IntPtr.Zero, dict._Pointer);
			dict.Dispose();
			Assert.Equal(IntPtr.Zero, dict._Pointer);
			// A second Dispose on an already cleared dictionary must not throw.
			dict.Dispose();

			// wrappers built on several threads at once are all counted
			long before = Counted.References;
			// 4 threads × 100000 constructions = 400000 increments. The counter only grows by at
			// least that much if no increment is lost to a race, and other code in the process may
			// add more.
			var threads = Enumerable.Range(0, 4).Select(t => new System.Threading.Thread(() => { for (int i = 0; i < 100000; i++) new Counted(); })).ToList();
			threads.ForEach(t => t.Start());
			threads.ForEach(t => t.Join());
			Assert.True(Counted.References - before >= 400000);
		}

		[Fact]
		public void RationalsCastCompareAndEqual()
		{
			var q = new AVRational(3, 4);
			Assert.Equal(3, q.num);
			Assert.Equal(4, q.den);
			// Casting to double divides, so 3/4 = 0.75; casting to long truncates, so 7/2 = 3.
			Assert.Equal(0.75, (double)q);
			Assert.Equal(3L, (long)new AVRational(7, 2));
			// cmp_q compares values: 3/4 < 4/5 gives -1, and 3/4 > -4/-10 = 0.4 gives 1, since the
			// signs cancel.
			Assert.Equal(-1, AVRational.cmp_q(q, new AVRational(4, 5)));
			Assert.Equal(1, AVRational.cmp_q(q, new AVRational(-4, -5 * 2)));
			// A zero denominator counts as infinity signed by its numerator; 0/0, or exactly one
			// null operand, gives int.MinValue, while two nulls compare equal.
			Assert.Equal(1, AVRational.cmp_q(new AVRational(1, 0), q));
			Assert.Equal(-1, AVRational.cmp_q(new AVRational(-1, 0), new AVRational(1, 0)));
			Assert.Equal(int.MinValue, AVRational.cmp_q(new AVRational(0, 0), q));
			Assert.Equal(0, AVRational.cmp_q(null, null));
			Assert.Equal(int.MinValue, AVRational.cmp_q(q, null));
			Assert.Equal(int.MinValue, AVRational.cmp_q(null, q));
			// Equality compares values, so 3/4 equals 6/8.
			Assert.True(q == new AVRational(6, 8));
			Assert.True(q != new AVRational(2, 3));
			Assert.False(q == null);
			// AVTimeBaseQ is 1/1000000, one microsecond.
			AVRational tb = AVRational.AVTimeBaseQ;
			Assert.Equal(1, tb.num);
			Assert.Equal(1000000, tb.den);
		}

		[Fact]
		public void ErrorCodesHaveFFmpegTextsAndOrder()
		{
			Assert.Equal("End of file", AVRESULT.EOF.Text);
			Assert.Equal("Resource temporarily unavailable", AVRESULT.EAGAIN.ToString());
			Assert.Equal("Invalid data found when processing input", AVRESULT.INVALIDDATA.Text);
			Assert.True(AVRESULT.EOF.Failed);
			// Error codes are negative, so EOF orders below OK.
			Assert.True(AVRESULT.EOF.CompareTo(AVRESULT.OK) < 0);
			// CompareTo also accepts the raw int code.
			Assert.Equal(0, AVRESULT.EAGAIN.CompareTo(-11));
			Assert.True(AVRESULT.OK.CompareTo(AVRESULT.EAGAIN) > 0);
		}

		[Fact]
		public void DictionarySetsFindsEnumeratesAndClones()
		{
			using var dict = new AVDictionary();
			Assert.Equal(0, dict.Count);
			dict["title"] = "Song";
			dict.SetValue("artist", "Band");
			// Setting an existing key replaces its value instead of adding an entry. The replaced
			// entry ends up last, so artist is index 0 and title is index 1.
			dict["title"] = "Other";
			Assert.Equal(2, dict.Count);
			Assert.Equal("Other", dict["title"]);
			Assert.Equal("Band", dict[0]);
			Assert.Equal("title", dict.GetKey(1));
			Assert.Equal(1, dict.IndexOf("title"));
			Assert.False(dict.IsExists("year"));
			Assert.Null(dict["year"]);
			// Find ignores case unless MATCH_CASE is given, and IGNORE_SUFFIX matches a key that
			// starts with the given text.
			Assert.Equal("Band", dict.Find("ARTIST").value);
			Assert.Null(dict.Find("ARTIST", AVDictFlags.MATCH_CASE));
			Assert.Equal("title", dict.Find("tit", AVDictFlags.IGNORE_SUFFIX).key);
			Assert.Equal(new[] { "artist", "title" }, dict.Keys.ToArray());
			Assert.Equal(new[] { "Band", "Other" }, dict.Values.ToArray());
			// Enumeration yields AVDictionaryEntry items in index order.
			Assert.Equal(new[] { "artist=Band", "title=Other" }, dict.Cast<AVDictionaryEntry>().Select(e => e.key + "=" + e.value).ToArray());

			// Clone gives an independent copy: setting a value to null removes that key from the
			// copy, and the original keeps both entries.
			var copy = (AVDictionary)dict.Clone();
			copy["year"] = "2001";
			copy.SetValue("title", null);
			Assert.Equal(new[] { "artist", "year" }, copy.Keys.ToArray());
			Assert.Equal(2, dict.Count);
			Assert.Equal("Other", dict["title"]);
		}

		[DllImport("libc")] static extern int pipe(int[] fds);
		[DllImport("libc")] static extern int dup(int fd);
		[DllImport("libc")] static extern int dup2(int fd, int fd2);
		[DllImport("libc")] static extern int close(int fd);
		[DllImport("libc")] static extern nint read(int fd, byte[] buf, nint count);

		// What FFmpeg's default log callback writes to stderr while the action runs.
		static string Stderr(Action action)
		{
			int[] fds = new int[2];
			pipe(fds);
			// A duplicate of the real stderr is kept so that fd 2 can be restored.
			int saved = dup(2);
			dup2(fds[1], 2);
			try { action(); }
			finally { dup2(saved, 2); close(saved); close(fds[1]); }
			byte[] buf = new byte[4096];
			// A single read of up to 4096 bytes; any output beyond that is not seen.
			nint n = read(fds[0], buf, buf.Length);
			close(fds[0]);
			return Encoding.UTF8.GetString(buf, 0, (int)n);
		}

		[Fact]
		public void LogLevelFlagsAndALoggedLine()
		{
			// Level and flags are process-wide, so they are saved here and restored in finally.
			AVLogLevel level = AVLog.Level;
			AVLogFlags flags = AVLog.Flags;
			try
			{
				AVLog.Level = AVLogLevel.DEBUG;
				AVLog.Flags = AVLogFlags.SKIP_REPEATED;
				Assert.Equal(AVLogLevel.DEBUG, AVLog.Level);
				Assert.Equal(AVLogFlags.SKIP_REPEATED, AVLog.Flags);
				// LOG_C packs its argument above the low 8 bits, so 1 becomes 256.
				Assert.Equal((AVLogLevel)256, AVLog.LOG_C(1));
				AVLog.Flags = AVLogFlags.None;
				// Flags are cleared so no line is held back. The percent signs come out verbatim,
				// so the text is not used as a format string.
				Assert.Contains("50% done 100%s\n", Stderr(() => AVLog.log(AVLogLevel.ERROR, "50% done 100%s\n")));
				// TRACE is below the DEBUG level set above, so nothing is printed.
				Assert.Equal("", Stderr(() => AVLog.log(AVLogLevel.TRACE, "hidden\n")));
				using var ctx = new AVCodecContext((AVCodec)null);
				Assert.Equal("AVCodecContext", AVLog.default_item_name(ctx));
				// Logging through a context prefixes the line with a bracketed name and the
				// context's address.
				Assert.Matches(@"^\[NULL @ 0x[0-9a-f]+\] in context\n$", Stderr(() => AVLog.log(ctx, AVLogLevel.ERROR, "in context\n")));
			}
			finally
			{
				AVLog.Level = level;
				AVLog.Flags = flags;
			}
		}

		[Fact]
		public void CrcGivesTheStandardCheckValue()
		{
			byte[] data = Encoding.ASCII.GetBytes("123456789");
			// The CRC-32 of "123456789", with an initial value of 0xFFFFFFFF and a final
			// inversion, is the standard check value 0xCBF43926.
			Assert.Equal(0xCBF43926u, AVCRC.CRC(AVCRCId.CRC_32_IEEE_LE, 0xFFFFFFFF, data, 0, data.Length) ^ 0xFFFFFFFF);

			// 1024 entries of 4 bytes make the table, which the test owns and frees in finally
			// after the AVCRC using it has been disposed.
			IntPtr table = AVBase.AllocMemory(1024 * 4);
			try
			{
				// 0xEDB88320 is the reflected form of the same polynomial, so the table built here
				// must give the same check value.
				using var own = new AVCRC(table, true, 32, 0xEDB88320, 1024 * 4);
				Assert.Equal(0xCBF43926u, own.CRC(0xFFFFFFFF, data) ^ 0xFFFFFFFF);
				// Offset 2 and length 9 skip the leading xx and give the same CRC.
				Assert.Equal(0xCBF43926u, own.CRC(0xFFFFFFFF, Encoding.ASCII.GetBytes("xx123456789"), 2, 9) ^ 0xFFFFFFFF);
			}
			finally { AVBase.FreeMemory(table); }
		}
	}
}
