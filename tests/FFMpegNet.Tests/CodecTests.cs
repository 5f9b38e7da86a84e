/*
 * Checks the codec registry. After RegisterAll, the encoders form a linked list that is walked
 * with Next. FindEncoder looks one up by id and exposes its names, media type, id and capability
 * flags. The sample-format helpers report sample sizes and planarity. Each test calls RegisterAll
 * itself, because lookups need a filled registry.
 */
using System;
using System.Collections.Generic;
using Xunit;

// Frames count themselves in a static objCount, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FFMpegNetTests
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVUtil;

    public unsafe class CodecTests
    {
        [Fact]
        public void RegisteredCodecsAreListedFoundAndDescribed()
        {
            AVCodec.RegisterAll();
            // pcm_s16le is the last registered encoder, so Next after it returns null and ends any
            // walk.
            Assert.Null(AVCodec.Next(AVCodec.FindEncoder(AVCodecID.PCM_S16LE)));
            var names = new List<string>();
            // Empty() is the start point of the walk, and the list holds exactly rawvideo then
            // pcm_s16le.
            for (var c = AVCodec.Next(AVCodec.Empty()); c != null; c = AVCodec.Next(c))
                names.Add(c.Name);
            Assert.Equal(new[] { "rawvideo", "pcm_s16le" }, names);

            var pcm = AVCodec.FindEncoder(AVCodecID.PCM_S16LE);
            Assert.Equal("pcm_s16le", pcm.Name);
            Assert.Equal("PCM signed 16-bit little-endian", pcm.LongName);
            Assert.Equal(AVMediaType.AUDIO, pcm.MediaType);
            Assert.Equal(AVCodecID.PCM_S16LE, pcm.CodecID);
            Assert.Equal(CodecCap.VARIABLE_FRAME_SIZE, pcm.Capabilities);
            Assert.True(pcm.CanEncode());
            Assert.False(pcm.CanDecode());
            Assert.Equal(AVMediaType.VIDEO, AVCodec.FindEncoder(AVCodecID.RAWVIDEO).MediaType);
        }

        [Fact]
        public void FindEncoderThrowsForAnIdWithoutEncoder()
        {
            AVCodec.RegisterAll();
            // MPEG4 has an id but no registered encoder, so the lookup throws instead of returning
            // null.
            Assert.Throws<ArgumentException>(() => AVCodec.FindEncoder(AVCodecID.MPEG4));
        }

        [Fact]
        public void SampleFormatHelpersGiveSizesAndPlanarity()
        {
            Assert.Equal(2, AVSampleFormatHelper.BytesPerSample(AVSampleFormat.S16));
            // Sizes are per single sample: 2 bytes for S16 and 8 for DBLP, whatever the planarity.
            Assert.Equal(8, AVSampleFormatHelper.BytesPerSample(AVSampleFormat.DBLP));
            Assert.True(AVSampleFormatHelper.IsPlanar(AVSampleFormat.FLTP));
            Assert.False(AVSampleFormatHelper.IsPlanar(AVSampleFormat.S16));
        }
    }
}
