/*
 * Checks the pixel-format, sample-format, channel-layout and colour-space wrappers against fixed
 * values. Each test covers three things: the name and properties of known values, lookup by
 * string, and the sentinel returned when a lookup fails.
 */
using System;
using FFmpeg;
using Xunit;

namespace FFmpeg.Tests
{
	public class FormatTests
	{
		[Fact]
		public void PixelFormatsNamePlanesDescriptorEndiannessLossAndTag()
		{
			Assert.Equal("yuv420p", AVPixelFormat.YUV420P.name);
			// Lookup by name ignores case: "YUV420P" and "yuv420p" give the same value.
			Assert.Equal(AVPixelFormat.YUV420P, AVPixelFormat.get_pix_fmt("YUV420P"));
			Assert.Equal(AVPixelFormat.RGB24, AVPixelFormat.get_pix_fmt("rgb24"));
			// An unknown name gives NONE rather than throwing.
			Assert.Equal(AVPixelFormat.NONE, AVPixelFormat.get_pix_fmt("no-such-format"));
			// YUV420P has separate Y, U and V planes; RGB24 packs all three components into one.
			Assert.Equal(3, AVPixelFormat.YUV420P.planes);
			Assert.Equal(1, AVPixelFormat.RGB24.planes);
			Assert.NotNull(AVPixelFormat.YUV420P.format);
			// NONE has no descriptor, so format is null.
			Assert.Null(AVPixelFormat.NONE.format);
			Assert.Equal(AVPixelFormat.RGB48LE, AVPixelFormat.RGB48BE.swap_endianness());
			// A format with no byte-order twin gives NONE here.
			Assert.Equal(AVPixelFormat.NONE, AVPixelFormat.YUV420P.swap_endianness());
			// Converting grey to RGB cannot bring back colour, so CHROMA is among the loss flags.
			Assert.True(AVPixelFormat.get_pix_fmt_loss(AVPixelFormat.GRAY8, AVPixelFormat.RGB24, false).HasFlag(FFLoss.CHROMA));
			// Converting a format to itself loses nothing.
			Assert.Equal(FFLoss.NONE, AVPixelFormat.get_pix_fmt_loss(AVPixelFormat.RGB24, AVPixelFormat.RGB24, false));
			Assert.Equal(0x30323449u, AVPixelFormat.YUV420P.codec_tag);
		}

		[Fact]
		public void SampleFormatsNameSizePlanarityAndLookup()
		{
			Assert.Equal("s16", AVSampleFormat.S16.name);
			Assert.Equal(2, AVSampleFormat.S16.bytes_per_sample);
			Assert.Equal(8, AVSampleFormat.DBLP.bytes_per_sample);
			Assert.False(AVSampleFormat.S16.is_planar);
			Assert.True(AVSampleFormat.FLTP.is_planar);
			// S16 with planar layout is S16P.
			Assert.Equal(AVSampleFormat.S16P, AVSampleFormat.S16.get_planar_sample_fmt());
			Assert.Equal(AVSampleFormat.FLT, AVSampleFormat.FLTP.get_packed_sample_fmt());
			// The flag picks the direction: true asks for the planar form, false for the packed
			// one.
			Assert.Equal(AVSampleFormat.S32P, AVSampleFormat.S32.get_alt_sample_fmt(true));
			Assert.Equal(AVSampleFormat.S32, AVSampleFormat.S32P.get_alt_sample_fmt(false));
			Assert.Equal(AVSampleFormat.FLTP, AVSampleFormat.get_sample_fmt("fltp"));
			Assert.Equal(AVSampleFormat.NONE, AVSampleFormat.get_sample_fmt("nope"));
		}

		[Fact]
		public void ChannelLayoutsCountIndexExtractDefaultAndNames()
		{
			AVChannelLayout stereo = AVChannelLayout.get_channel_layout("stereo");
			Assert.Equal(AVChannelLayout.LAYOUT_STEREO, stereo);
			Assert.Equal(2, stereo.channels);
			Assert.Equal(6, AVChannelLayout.LAYOUT_5POINT1.channels);
			// An empty name gives UNKNOWN, not an exception.
			Assert.Equal(AVChannelLayout.UNKNOWN, AVChannelLayout.get_channel_layout(""));
			// In 5.1 the channels run FL, FR, FC, LFE…, so LOW_FREQUENCY sits at index 3.
			Assert.Equal(3, AVChannelLayout.LAYOUT_5POINT1.get_channel_index(AVChannelLayout.LOW_FREQUENCY));
			Assert.Equal(AVChannelLayout.FRONT_RIGHT, AVChannelLayout.LAYOUT_5POINT1[1]);
			// The indexer works both ways: an int gives a channel, and a channel gives its index,
			// so a round trip from 2 gives back 2.
			Assert.Equal(2, AVChannelLayout.LAYOUT_5POINT1[AVChannelLayout.LAYOUT_5POINT1[2]]);
			Assert.Equal(AVChannelLayout.LAYOUT_STEREO, AVChannelLayout.get_default_channel_layout(2));
			// For six channels the default layout is the back-speaker variant of 5.1.
			Assert.Equal(AVChannelLayout.LAYOUT_5POINT1_BACK, AVChannelLayout.get_default_channel_layout(6));
			Assert.Equal("FL", AVChannelLayout.FRONT_LEFT.name);
			Assert.Equal("front left", AVChannelLayout.FRONT_LEFT.description);
		}

		[Fact]
		public void ColourSpacesNameAndLookup()
		{
			Assert.Equal("bt709", AVColorSpace.BT709.name);
			// The RGB colour space reports the name "gbr".
			Assert.Equal("gbr", AVColorSpace.RGB.name);
			// Both sides are cast to int, so the check compares the underlying numbers.
			Assert.Equal((int)AVColorSpace.BT2020_NCL, (int)AVColorSpace.get_colorspace("bt2020nc"));
			// An unknown name gives a negative value.
			Assert.True(AVColorSpace.get_colorspace("no-such-space") < 0);
		}
	}
}
