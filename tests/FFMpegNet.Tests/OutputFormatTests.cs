/*
 * Checks the output format registry. Next walks the three registered muxers in order, and each one
 * reports its names, MIME type, extensions, default codecs and flags. FFMpeg.OutputFormats keeps
 * only the formats with a video codec. GuessFormat picks a muxer from a short name, a file name or
 * a MIME type.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FFMpegNetTests
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVFormat;

    public unsafe class OutputFormatTests
    {
        [Fact]
        public void OutputFormatsListsEveryFormatWithAVideoCodec()
        {
            // wav is left out because its VideoCodecID is NONE.
            Assert.Equal(new[] { "rawvideo", "yuv4mpegpipe" }, FFMpeg.OutputFormats.Select(f => f.Name));
        }

        [Fact]
        public void NextWalksAllFormatsAndTellsTheirInfo()
        {
            // yuv4mpegpipe is the last format, so Next after it ends the walk, and Next(null)
            // starts one.
            Assert.Null(AVOutputFormat.Next(AVOutputFormat.GuessFormat("yuv4mpegpipe", null, null)));
            var formats = new List<AVOutputFormat>();
            for (var f = AVOutputFormat.Next(null); f != null; f = AVOutputFormat.Next(f))
                formats.Add(f);
            Assert.Equal(new[] { "rawvideo", "wav", "yuv4mpegpipe" }, formats.Select(f => f.Name));

            var wav = formats[1];
            Assert.Equal("WAV / WAVE (Waveform Audio)", wav.LongName);
            Assert.Equal("audio/x-wav", wav.MimeType);
            Assert.Equal("wav", wav.Extensions);
            Assert.Equal(AVCodecID.PCM_S16LE, wav.AudioCodecID);
            Assert.Equal(AVCodecID.NONE, wav.VideoCodecID);
            // Index 0 gives the audio codec and index 1 the video codec, so wav returns PCM then
            // NONE.
            Assert.Equal(AVCodecID.PCM_S16LE, wav.GetCodecID(0));
            Assert.Equal(AVCodecID.NONE, wav.GetCodecID(1));
            Assert.Equal(new[] { AVCodecID.PCM_S16LE, AVCodecID.NONE }, wav.RecommendedCodecs);

            var y4m = formats[2];
            Assert.Equal(AVFMT.RAWPICTURE, y4m.Flags);
            Assert.Equal(AVCodecID.RAWVIDEO, y4m.VideoCodecID);
            // A format with no MIME type reports an empty string rather than null.
            Assert.Equal("", y4m.MimeType);
            Assert.Equal(new[] { AVCodecID.NONE }, y4m.RecommendedCodecs);
        }

        [Fact]
        public void GuessFormatByNameFileNameOrMimeType()
        {
            Assert.Equal("rawvideo", AVOutputFormat.GuessFormat("rawvideo", null, null).Name);
            // The extension match ignores case and the directory part of the path.
            Assert.Equal("yuv4mpegpipe", AVOutputFormat.GuessFormat(null, "/tmp/clip.Y4M", null).Name);
            Assert.Equal("wav", AVOutputFormat.GuessFormat(null, null, "audio/x-wav").Name);
            // A short name takes precedence over the file name.
            Assert.Equal("wav", AVOutputFormat.GuessFormat("wav", "clip.y4m", null).Name);
            Assert.Null(AVOutputFormat.GuessFormat("mp4", "clip.mp4", "video/mp4"));
            // Nothing matches when no hint resolves, whether from an unknown name, extension and
            // MIME type or from a file name without an extension.
            Assert.Null(AVOutputFormat.GuessFormat(null, "noextension", null));
        }
    }
}
