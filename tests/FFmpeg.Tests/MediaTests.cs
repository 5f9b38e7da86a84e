/*
 * Exercises the native media wrappers end to end. It covers picture buffers and plane copies,
 * frame allocation, reference sharing and side data, audio sample buffers, conversion between
 * frames and bitmaps in both directions, and a codec round trip through the PNG and rawvideo
 * codecs. Helper methods reach straight into native memory to read plane 0 and its linesize, so
 * tests can check bytes and padding directly. A fixed 3x2 bitmap of six colours is the shared
 * input, and AssertPixels checks a result against those colours.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using FFmpeg;
using Xunit;

namespace FFmpeg.Tests
{
	public unsafe class MediaTests
	{
		// Plane 0 and its linesize: AVPicture's block and the native AVFrame both start with
		// data[8] followed by linesize[8].
		static byte* Data(AVBase p) { return *(byte**)p._Pointer; }
		/// <summary>
		/// 64 is the size of the eight-pointer data array in a 64-bit process, so the int read here
		/// is linesize[0].
		/// </summary>
		static int Linesize(AVBase p) { return *(int*)((byte*)p._Pointer + 64); }

		/// <summary>
		/// Pixel i goes to x = i % 3, y = i / 3 of a 3x2 image. Index 3 has alpha 128, which tests
		/// whether alpha survives a conversion.
		/// </summary>
		static readonly Color[] Colors = { Color.Red, Color.FromArgb(255, 0, 128, 255), Color.White, Color.FromArgb(128, 200, 100, 50), Color.Black, Color.FromArgb(255, 10, 20, 30) };

		static Bitmap MakeBitmap()
		{
			var bitmap = new Bitmap(3, 2, PixelFormat.Format32bppArgb);
			for (int i = 0; i < Colors.Length; i++) bitmap.SetPixel(i % 3, i / 3, Colors[i]);
			return bitmap;
		}

		/// <summary>
		/// With alpha false, a colour that was not opaque must come back with the same RGB and
		/// alpha 255, as happens after a trip through a format without alpha.
		/// </summary>
		static void AssertPixels(Bitmap bitmap, bool alpha)
		{
			Assert.Equal(new Size(3, 2), bitmap.Size);
			for (int i = 0; i < Colors.Length; i++)
			{
				Color c = Colors[i], p = bitmap.GetPixel(i % 3, i / 3);
				if (alpha || c.A == 255) Assert.Equal(c.ToArgb(), p.ToArgb());
				else Assert.Equal((c.R, c.G, c.B, 255), (p.R, p.G, p.B, (int)p.A));
			}
		}

		[Fact]
		public void PictureBuffersAllocateAndCopyPlanes()
		{
			// Alignment 32 pads each row: a 4-pixel RGB24 row needs 12 bytes, but its linesize
			// becomes 32.
			using var aligned = new AVPicture(AVPixelFormat.RGB24, 4, 2, 32);
			using var packed = new AVPicture(AVPixelFormat.RGB24, 4, 2);
			using var empty = new AVPicture();
			Assert.Equal(AVPicture.GetSize(AVPixelFormat.RGB24, 4, 2, 32), aligned.AllocatedSize);
			// With no alignment given, rows are packed: 12 bytes × 2 rows = 24.
			Assert.Equal(24, packed.AllocatedSize);
			Assert.Equal(24, AVPicture.GetSize(AVPixelFormat.RGB24, 4, 2));
			Assert.Equal(12, AVPicture.GetLinesize(AVPixelFormat.RGB24, 4, 0));
			Assert.Equal((12, 32), (Linesize(packed), Linesize(aligned)));
			Assert.Equal(0, empty.AllocatedSize);
			// YUV420P at 4x2 needs 8 bytes of Y plus 2 each of U and V, which is 12 bytes.
			Assert.Equal(12, empty.Alloc(AVPixelFormat.YUV420P, 4, 2));
			Assert.Equal((4, 2, (int)AVPixelFormat.YUV420P, 12), (empty.width, empty.height, empty.format, empty.AllocatedSize));

			byte[] src = new byte[24], back = new byte[24];
			for (int i = 0; i < src.Length; i++) src[i] = (byte)(i + 1);
			fixed (byte* s = src, b = back)
			{
				// The data goes from src to packed, then to the padded aligned picture, then back
				// to back. If any copy used the wrong stride, back would not equal src.
				AVPicture.CopyPlane((IntPtr)Data(packed), 12, (IntPtr)s, 12, 12, 2);
				AVPicture.CopyPlane((IntPtr)Data(aligned), 32, (IntPtr)Data(packed), 12, 12, 2);
				AVPicture.CopyPlane((IntPtr)b, 12, (IntPtr)Data(aligned), 32, 12, 2);
			}
			Assert.Equal(src, back);
			// Row 1 of aligned starts at byte 32 and holds src[12], which is 13.
			Assert.Equal(13, Data(aligned)[32]);
		}

		[Fact]
		public void PictureRules()
		{
			using var linesizes = new AVIntArray(4);
			// With YUV420P at width 100, the chroma linesize is half the luma one, giving 100, 50,
			// 50. The fourth slot is 0 because there is no fourth plane.
			Assert.Equal(0, AVPicture.FillLinesizes(linesizes, AVPixelFormat.YUV420P, 100));
			Assert.Equal(new[] { 100, 50, 50, 0 }, new[] { linesizes[0], linesizes[1], linesizes[2], linesizes[3] });
			using var shorter = new AVIntArray(3);
			// The array must have room for four linesizes; three is refused.
			Assert.Throws<ArgumentException>(() => AVPicture.FillLinesizes(shorter, AVPixelFormat.YUV420P, 100));

			Assert.True(AVPicture.CheckSize(640, 480));
			Assert.False(AVPicture.CheckSize(0, 480));
			Assert.True(AVPicture.CheckSAR(640, 480, new AVRational(4, 3)));
			// A denominator of zero makes the aspect ratio invalid.
			Assert.False(AVPicture.CheckSAR(640, 480, new AVRational(1, 0)));

			// A size the library refuses leaves the picture without an image.
			using var none = new AVPicture(AVPixelFormat.RGB24, 0, 0);
			Assert.Equal(0, none.AllocatedSize);
			// A negative width makes Alloc return a negative error code instead of throwing.
			Assert.True(none.Alloc(AVPixelFormat.RGB24, -1, 2) < 0);
		}

		[Fact]
		public void VideoFrames()
		{
			using var frame = new AVFrame();
			Assert.Equal(0, frame.width);
			Assert.Equal(0, frame.Alloc(AVPixelFormat.RGB24, 4, 2));
			Assert.Equal((4, 2, (int)AVPixelFormat.RGB24), (frame.width, frame.height, frame.format));
			// A freshly allocated frame holds the only reference to its buffer, so it is writable.
			Assert.True(frame.IsWritable);
			Data(frame)[0] = 42;
			Assert.NotNull(frame.GetPlaneBuffer(0));
			// RGB24 has one plane, so plane 1 has no buffer.
			Assert.Null(frame.GetPlaneBuffer(1));

			using (var clone = (AVFrame)frame.Clone())
			{
				// The clone shares the buffer, so neither frame is writable any more.
				Assert.False(frame.IsWritable);
				// MakeWritable gives the clone its own copy of the data. That leaves the original
				// as the sole owner again, so both frames become writable, and the copied byte 42
				// is kept.
				Assert.True(clone.MakeWritable());
				Assert.True(clone.IsWritable && frame.IsWritable);
				Assert.Equal(42, Data(clone)[0]);
			}

			using var copy = new AVFrame();
			Assert.Equal(0, copy.Alloc(AVPixelFormat.RGB24, 4, 2));
			Assert.True(frame.Copy(copy).Succeeded);
			Assert.Equal(42, Data(copy)[0]);
			using var small = new AVFrame();
			small.Alloc(AVPixelFormat.RGB24, 2, 2);
			// Copy needs a destination of the same size; a 2x2 target fails.
			Assert.True(frame.Copy(small).Failed);

			Assert.Null(frame.GetSideData(AVFrameSideDataType.A53_CC));
			Assert.NotNull(frame.NewSideData(AVFrameSideDataType.A53_CC, 16));
			Assert.NotNull(frame.GetSideData(AVFrameSideDataType.A53_CC));
			// CopyProps carries side data over to the other frame.
			Assert.True(frame.CopyProps(copy).Succeeded);
			Assert.NotNull(copy.GetSideData(AVFrameSideDataType.A53_CC));
			frame.RemoveSideData(AVFrameSideDataType.A53_CC);
			Assert.Null(frame.GetSideData(AVFrameSideDataType.A53_CC));

			using var moved = new AVFrame();
			frame.Move(moved);
			// Move transfers everything to the target and leaves the source reset to width 0.
			Assert.Equal((0, 4), (frame.width, moved.width));
			Assert.Equal(42, Data(moved)[0]);
			moved.Free();
			Assert.True(moved.width == 0 && Data(moved) == null);
			// After Free the frame has no format or size left, so AllocateBuffers cannot succeed.
			Assert.True(moved.AllocateBuffers().Failed);
		}

		[Fact]
		public void AudioFrames()
		{
			using var frame = new AVFrame();
			Assert.Equal(0, frame.Alloc(AVSampleFormat.S16, AVChannelLayout.LAYOUT_STEREO, 64));
			Assert.True(frame.IsWritable);
			// Packed S16 stereo needs 64 samples × 2 channels × 2 bytes = 256 bytes.
			Assert.True(Linesize(frame) >= 64 * 2 * 2);

			IntPtr buf = Marshal.AllocHGlobal(256);
			try
			{
				// 256 bytes holds the frame's 64 stereo S16 samples with alignment 1, so the
				// frame's plane points straight at buf afterwards.
				Assert.True(frame.FillAudio(2, AVSampleFormat.S16, buf, 256, 1) >= 0);
				Assert.Equal(buf, (IntPtr)Data(frame));
				// 100 bytes is too small for 64 samples, so the call fails.
				Assert.True(frame.FillAudio(2, AVSampleFormat.S16, buf, 100, 1) < 0);
			}
			finally { Marshal.FreeHGlobal(buf); }
		}

		[Fact]
		public void FramesAndBitmapsConvertBothWays()
		{
			using var bitmap = MakeBitmap();
			using (var frame = AVFrame.FromImage(bitmap, false))
			{
				Assert.Equal((3, 2, (int)AVPixelFormat.BGRA), (frame.width, frame.height, frame.format));
				// Pixel 0 is red, and BGRA stores it as bytes 0, 0, 255, 255.
				Assert.Equal(new byte[] { 0, 0, 255, 255 }, new ReadOnlySpan<byte>(Data(frame), 4).ToArray());
				using var back = frame.ToBitmap();
				AssertPixels(back, true);
			}
			using (var frame = AVFrame.FromImage(bitmap, AVPixelFormat.RGB24, false))
			{
				Assert.Equal((int)AVPixelFormat.RGB24, frame.format);
				// Pixels 0 and 1 in RGB24 order: red, then (0, 128, 255).
				Assert.Equal(new byte[] { 255, 0, 0, 0, 128, 255 }, new ReadOnlySpan<byte>(Data(frame), 6).ToArray());
				using var back = AVFrame.ToBitmap(frame);
				AssertPixels(back, false);
			}
			// NONE is not a target format, so FromImage returns null.
			Assert.Null(AVFrame.FromImage(bitmap, AVPixelFormat.NONE, false));

			// A width that is not a multiple of 16: libswscale must not write past the bitmap.
			using (var frame = new AVFrame())
			{
				Assert.Equal(0, frame.Alloc(AVPixelFormat.YUV420P, 8, 6));
				byte** planes = (byte**)frame._Pointer;
				int* linesizes = (int*)(planes + 8);
				byte[] yuv = { 100, 150, 80 };
				// Each chroma plane of a 4:2:0 picture 6 rows high has 3 rows, so every plane is
				// filled across its full linesize.
				for (int p = 0; p < 3; p++) new Span<byte>(planes[p], linesizes[p] * (p == 0 ? 6 : 3)).Fill(yuv[p]);
				using var back = AVFrame.ToBitmap(frame);
				for (int i = 0; i < 48; i++)
				{
					// BT.601, limited range: (Y, U, V) = (100, 150, 80) is (21, 128, 142).
					Color p = back.GetPixel(i % 8, i / 8);
					Assert.InRange(p.R, 18, 24); Assert.InRange(p.G, 125, 131); Assert.InRange(p.B, 139, 145);
				}
			}
		}

		[Fact]
		public void FromImageOwnsTheBitmapUnlessAskedNot()
		{
			var kept = MakeBitmap();
			AVFrame.FromImage(kept, false).Dispose();
			AVFrame.FromImage(kept, AVPixelFormat.RGB24, false).Dispose();
			// Locking and unlocking the bitmap again succeeds only if the frames left it unlocked.
			kept.UnlockBits(kept.LockBits(new Rectangle(0, 0, 3, 2), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb));
			AssertPixels(kept, true);

			var owned = MakeBitmap();
			var frame = AVFrame.FromImage(owned);
			// The bitmap stays usable while the frame that owns it is alive.
			Assert.Equal(3, owned.Width);
			frame.Dispose();
			// Disposing the frame disposed the bitmap, and System.Drawing throws ArgumentException
			// when a disposed bitmap is read.
			Assert.Throws<ArgumentException>(() => owned.Width);

			owned = MakeBitmap();
			AVFrame.FromImage(owned, AVPixelFormat.RGB24).Dispose();
			Assert.Throws<ArgumentException>(() => owned.Width);
		}

		/// <summary>
		/// These options give the encoder the size, pixel format and time base that a video encoder
		/// needs before it will open.
		/// </summary>
		static AVDictionary VideoOptions(string pixel_format)
		{
			var options = new AVDictionary();
			options["video_size"] = "3x2";
			options["pixel_format"] = pixel_format;
			options["time_base"] = "1/25";
			return options;
		}

		[Fact]
		public void CodecSessionEncodesAndDecodesAFrame()
		{
			AVCodecID png = AVCodecDescriptor.Find("png").id;
			AVCodec encoder = AVCodec.FindEncoder(png), decoder = AVCodec.FindDecoder(png);
			using var enc = new AVCodecContext(encoder);
			Assert.False(enc.IsOpened);
			using var options = VideoOptions("rgba");
			Assert.True(enc.Open(encoder, options).Succeeded);
			Assert.True(enc.IsOpened);
			// Open removes every option it uses, so an empty dictionary means all three were
			// taken.
			Assert.Equal(0, options.Count);

			using var bitmap = MakeBitmap();
			using var frame = AVFrame.FromImage(bitmap, AVPixelFormat.RGBA, false);
			using var packet = new AVPacket();
			Assert.True(enc.SendFrame(frame).Succeeded);
			Assert.True(enc.ReceivePacket(packet).Succeeded);

			using var dec = new AVCodecContext(decoder);
			Assert.True(dec.Open(decoder).Succeeded);
			using var decoded = new AVFrame();
			Assert.True(dec.SendPacket(packet).Succeeded);
			Assert.True(dec.ReceiveFrame(decoded).Succeeded);
			Assert.Equal((3, 2, (int)AVPixelFormat.RGBA), (decoded.width, decoded.height, decoded.format));
			using (var back = decoded.ToBitmap()) AssertPixels(back, true);

			// A null packet starts draining the decoder. After that, ReceiveFrame reports EOF, and
			// further packets are refused with EOF until Flush resets the decoder.
			Assert.True(dec.SendPacket(null).Succeeded);
			Assert.Equal(AVRESULT.EOF, dec.ReceiveFrame(decoded));
			Assert.Equal(AVRESULT.EOF, dec.SendPacket(packet));
			dec.Flush();
			Assert.True(dec.SendPacket(packet).Succeeded);
			Assert.True(dec.Close().Succeeded);
			Assert.False(dec.IsOpened);
		}

		[Fact]
		public void CodecRules()
		{
			AVCodecID raw = AVCodecDescriptor.Find("rawvideo").id;
			AVCodec encoder = AVCodec.FindEncoder(raw);
			// Codec id 0 finds neither an encoder nor a decoder.
			Assert.Null(AVCodec.FindEncoder(0));
			Assert.Null(AVCodec.FindDecoder(0));

			// An encoder needs a time base; options the codec does not take stay in the dictionary.
			using (var enc = new AVCodecContext(encoder))
			using (var options = new AVDictionary())
			{
				options["video_size"] = "3x2";
				options["pixel_format"] = "bgra";
				// Without a time_base option the encoder will not open.
				Assert.True(enc.Open(encoder, options).Failed);
				Assert.False(enc.IsOpened);
			}
			using var ctx = new AVCodecContext(encoder);
			using var extra = VideoOptions("bgra");
			extra["no_such_option"] = "1";
			Assert.True(ctx.Open(encoder, extra).Succeeded);
			Assert.Equal("1", extra["no_such_option"]);
			Assert.Equal(1, extra.Count);
			Assert.Equal(AVCodecContext.GetClass(), ctx.av_class);

			using var packet = new AVPacket();
			// Before any frame has been sent there is no packet yet, so the result is EAGAIN
			// rather than an error.
			Assert.Equal(AVRESULT.EAGAIN, ctx.ReceivePacket(packet));
			using var bitmap = MakeBitmap();
			using var frame = AVFrame.FromImage(bitmap, false);
			Assert.True(ctx.SendFrame(frame).Succeeded);
			Assert.True(ctx.ReceivePacket(packet).Succeeded);

			// The clone carries size and format: rawvideo can only decode with them.
			using var clone = (AVCodecContext)ctx.Clone();
			Assert.False(clone.IsOpened);
			using var plain = new AVCodecContext(AVCodec.FindDecoder(raw));
			// A rawvideo decoder opened with no size or format fails.
			Assert.True(plain.Open(AVCodec.FindDecoder(raw)).Failed);
			Assert.True(clone.Open(AVCodec.FindDecoder(raw)).Succeeded);
			using var decoded = new AVFrame();
			Assert.True(clone.SendPacket(packet).Succeeded);
			Assert.True(clone.ReceiveFrame(decoded).Succeeded);
			Assert.Equal((3, 2, (int)AVPixelFormat.BGRA), (decoded.width, decoded.height, decoded.format));
			using (var back = decoded.ToBitmap()) AssertPixels(back, true);
		}
	}
}
