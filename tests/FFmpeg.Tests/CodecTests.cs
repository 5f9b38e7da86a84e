/*
 * Checks library-wide information and the registries of bitstream filters, parsers and codec
 * descriptors. Each enumeration is tested for completeness and for repeats. Lookups by name and by
 * id must return the same native descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FFmpeg;
using Xunit;

namespace FFmpeg.Tests
{
	public class CodecTests
	{
		[DllImport("avformat")]
		static extern uint avformat_version();

		[Fact]
		public void LibAVFormatReportsTheLoadedLibrary()
		{
			// The wrapper's Version must equal a direct call into the same library.
			Assert.Equal(avformat_version(), LibAVFormat.Version);
			// The major version sits in bits 16 and up, and 59 is the value expected here.
			Assert.Equal(59u, LibAVFormat.Version >> 16);
			Assert.Contains("--prefix=/usr", LibAVFormat.Configuration);
			Assert.Contains("GPL", LibAVFormat.License);
			// NetworkInit and NetworkDeinit each return 0 on success.
			Assert.Equal(0, LibAVFormat.NetworkInit());
			Assert.Equal(0, LibAVFormat.NetworkDeinit());
		}

		[Fact]
		public void BitstreamFiltersListAndAppend()
		{
			List<string> names = AVBitStreamFilter.Filters.Select(f => f.name).ToList();
			Assert.Contains("null", names);
			Assert.Contains("h264_mp4toannexb", names);
			// No filter name appears twice.
			Assert.Equal(names.Count, names.Distinct().Count());
			// ToString shows the type name in brackets, followed by the quoted filter name.
			Assert.Equal("[ AVBitStreamFilter ] \"" + names[0] + "\"", AVBitStreamFilter.Filters.First().ToString());

			using var list = new AVBSFList();
			Assert.True(list.Append("null").Succeeded);
			using var options = new AVDictionary();
			// An empty options dictionary is accepted. An unknown filter name gives a failed
			// result instead of throwing.
			Assert.True(list.Append("noise", options).Succeeded);
			Assert.True(list.Append("no_such_filter").Failed);
		}

		[Fact]
		public void ParsersListEveryParserOnce()
		{
			List<IntPtr> parsers = AVCodecParser.Parsers.Select(p => p._Pointer).ToList();
			Assert.True(parsers.Count > 20);
			Assert.DoesNotContain(IntPtr.Zero, parsers);
			// Every parser pointer is non-null and appears only once.
			Assert.Equal(parsers.Count, parsers.Distinct().Count());
		}

		[Fact]
		public void CodecDescriptorsEnumerateFindMimeTypesAndProfiles()
		{
			List<AVCodecDescriptor> all = AVCodecDescriptor.Descriptors.ToList();
			Assert.True(all.Count > 200);

			AVCodecDescriptor png = AVCodecDescriptor.Find("png");
			Assert.NotNull(png);
			// Find by name and Find by the descriptor's id return the same native pointer.
			Assert.Equal(png._Pointer, AVCodecDescriptor.Find(png.id)._Pointer);
			Assert.Contains(all, d => d._Pointer == png._Pointer);
			Assert.Null(AVCodecDescriptor.Find("no_such_codec"));
			// An unknown name or a negative id gives null.
			Assert.Null(AVCodecDescriptor.Find((AVCodecID)(-5)));

			Assert.Equal(new[] { "image/png" }, png.mime_types.ToArray());
			Assert.Equal(1, png.mime_types.Count);
			Assert.Equal("image/png", png.mime_types.Single());
			// Indexing past the last MIME type returns null rather than throwing.
			Assert.Null(png.mime_types[1]);
			Assert.Equal(0, png.profiles.Count);

			AVCodecDescriptor h264 = AVCodecDescriptor.Find("h264");
			Assert.Empty(h264.mime_types);
			Assert.True(h264.profiles.Count > 5);
			// Count matches what enumeration yields, whether through ToArray or LINQ Count.
			Assert.Equal(h264.profiles.Count, h264.profiles.ToArray().Length);
			Assert.Equal(h264.profiles.Count, h264.profiles.Count());
			Assert.Null(h264.profiles[h264.profiles.Count]);
		}
	}
}
