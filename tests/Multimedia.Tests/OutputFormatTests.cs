/*
 * Checks AvOutputFormat.GuessOutputFormat against the muxers found by short name, file name and
 * MIME type, including the null result when nothing matches. It also checks which default encoders
 * each format can create.
 */
using Multimedia.FFmpeg;
using Xunit;

namespace Multimedia.Tests
{
   public class OutputFormatTests
   {
      [Fact]
      public void GuessesByNameFileNameAndMime()
      {
	 var wav = AvOutputFormat.GuessOutputFormat("wav", null, null);
	 Assert.Equal("wav", wav.Name);
	 Assert.Equal("wav format", wav.LongName);
	 Assert.Equal("audio/x-wav", wav.MimeType);
	 Assert.Equal(new[] { "wav" }, wav.FileTypes);
	 Assert.Equal(CodecId.PCM_S16LE, wav.AudioCodec);
	 Assert.Equal(CodecId.None, wav.VideoCodec);

	 Assert.Equal("wav", AvOutputFormat.GuessOutputFormat(null, null, "audio/x-wav").Name);
	 // The extension match ignores case: ".YUV" finds rawvideo.
	 var raw = AvOutputFormat.GuessOutputFormat(null, "/tmp/a.YUV", null);
	 Assert.Equal("rawvideo", raw.Name);
	 Assert.Equal(new[] { "yuv", "rgb" }, raw.FileTypes);
	 Assert.Equal(CodecId.RawVideo, raw.VideoCodec);
	 // the name outweighs the file name
	 Assert.Equal("rawvideo", AvOutputFormat.GuessOutputFormat("rawvideo", "a.wav", null).Name);
      }

      [Fact]
      public void NothingMatchesGivesNull()
      {
	 Assert.Null(AvOutputFormat.GuessOutputFormat("nosuch", "a.xyz", "text/plain"));
	 // With every hint null there is nothing to go on, so the result is null.
	 Assert.Null(AvOutputFormat.GuessOutputFormat(null, null, null));
      }

      [Fact]
      public void CreatesEncodersWhereTheFormatHasThem()
      {
	 var wav = AvOutputFormat.GuessOutputFormat("wav", null, null);
	 // Creating an encoder needs both a default codec id in the format and an encoder registered
	 // for that id.
	 Assert.NotNull(wav.CreateAudioEncoder());
	 Assert.Null(wav.CreateVideoEncoder());
	 // rawvideo names a video codec, but no encoder exists for it; it has no audio codec
	 var raw = AvOutputFormat.GuessOutputFormat("rawvideo", null, null);
	 Assert.Null(raw.CreateVideoEncoder());
	 Assert.Null(raw.CreateAudioEncoder());
      }
   }
}
