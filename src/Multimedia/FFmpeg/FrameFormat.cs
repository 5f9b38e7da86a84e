namespace Multimedia.FFmpeg
{
	/// <summary>
	/// Defines frame formats.
	/// </summary>
	public enum FrameFormat
	{
		/// <summary>
		/// Undefined video type format.
		/// </summary>
		None = -1,
		/// <summary>
		/// From here the numbering runs upward without gaps, so every format's number is its place
		/// in this list; PackedRGB24 is 2 and PackedBGR24 is 3.
		/// </summary>
		PlanarYUV420 = 0,
		/// <summary>
		/// This member sits between PlanarYUV420 and PackedRGB24, so removing it would lower every
		/// later format's number by one.
		/// </summary>
		PlanarYUVv422,
		/// <summary>
		/// Packed RGB 8:8:8, 24bpp, RGBRGB...
		/// </summary>
		PackedRGB24,
		/// <summary>
		/// Packed RGB 8:8:8, 24bpp, BGRBGR...
		/// </summary>
		PackedBGR24,
		/// <summary>
		/// Planar YUV 4:2:2, 16bpp, (1 Cr & Cb sample per 2x1 Y samples).
		/// </summary>
		PlanarYUV422,
		/// <summary>
		/// Planar YUV 4:4:4, 24bpp, (1 Cr & Cb sample per 1x1 Y samples)
		/// </summary>
		PlanarYUV444,
		/// <summary>
		/// Packed RGb 8:8:8, 32bpp, (msb)8A 8R 8G 8B(lsb), 32-bit native endian.
		/// </summary>
		PackedRGB32,
		/// <summary>
		/// Planar YUV 4:1:0, 9bpp, (1 Cr & Cb sample per 4x4 Y samples).
		/// </summary>
		PlanarYUV410,
		/// <summary>
		/// Packed YUV 4:1:1. 12bpp, Cb Y0 Y1 Cr Y2 Y3.
		/// </summary>
		PackedYUV411,
		/// <summary>
		/// Packed RGB 5:6:5, 16bpp, (msb) 5R 6G 5B(lsb), 16-bit native endian.
		/// </summary>
		PackedRGB565,
		/// <summary>
		/// Packed RGB 5:5:5, 15bpp, (msb) 1A 5R 5G 5B(lsb) 16-bit native endian, most significant bit to 0.
		/// </summary>
		PackedRGB555,
		/// <summary>
		/// Gray, 8bpp.
		/// </summary>
		Grayscale8,
		/// <summary>
		/// Monoscale white, 1bpp, 0 is white, 1 is black.
		/// </summary>
		MonoscaleWhite,
		/// <summary>
		/// Monoscale black, 1bpp, 0 is black, 1 is white.
		/// </summary>
		MonoscaleBlack,
		/// <summary>
		/// 8 bit with PIX_FMT_RGB32 palette.
		/// </summary>
		PAL8,
		/// <summary>
		/// Planar YUV 4:2:0, 12bpp, full scale (jpeg).
		/// </summary>
		PlanarYUV420Jpeg,
		/// <summary>
		/// Planar YUV 4:2:2, 16bpp, full scale (jpeg).
		/// </summary>
		PlanarYUV422Jpeg,
		/// <summary>
		/// Planar YUV 4:4:4, 24bpp, full scale (jpeg).
		/// </summary>
		PlanarYUV444Jpeg,
		/// <summary>
		/// hardware decoding through XvMC.
		/// </summary>
		XVideoMotionMpeg2MC,
		/// <summary>
		/// Although it has no summary, this member still takes the number after
		/// XVideoMotionMpeg2MC, so it cannot be dropped without shifting every later format.
		/// </summary>
		XvideoMotionMpeg2IDCT,
		/// <summary>
		/// Packed YUV 4:2:2, 16bpp Y0 Cb Y1 Cr.
		/// </summary>
		PackedYUV422UYVY,
		/// <summary>
		/// Packed YUV 4:1:1, 12bpp Cb Y0 Y1 Cr Y2 Y3 Y4 Y5.
		/// </summary>
		PackedYUV411UYYVYY,
		/// <summary>
		/// Packed RGB 8:8:8, 32bpp, (msb) 8B 8G 8R(lsb), 32-bit native endian.
		/// </summary>
		PackedBGR32,
		/// <summary>
		/// Packed RGB 5:6:5, 16bpp, (msb) 5B 6G 5R (lsb), 16-bit native endian.
		/// </summary>
		PackedBGR565,
		/// <summary>
		/// Packed RGB 5:5:5, 15bpp, (msb) 1A 5B 5G 5R(lsb), 16-bit native endian, most significant bit to 1.
		/// </summary>
		PackedBGR555,
		/// <summary>
		/// Packed RGB 8:8:8, 8 bit, (msb) 2B 3G 3R(lsb).
		/// </summary>
		PackedBGR8,
		/// <summary>
		/// Packed RGB 8:8:8, 4 bit, (msb) 1B 2G 1R(lsb).
		/// </summary>
		PackedBGR4,
		/// <summary>
		/// Packed RGB 8:8:8, 4 bit, 4bpp, (msb) 1B 2G 1R(lsb), high nibble first.
		/// </summary>
		PackedBGR4Byte,
		/// <summary>
		/// Packed RGB 8:8:8, 8bpp, (msb) 3R 3G 2B(lsb).
		/// </summary>
		PackedRGB8,
		/// <summary>
		/// Rpcked RGB 8:8:8, 4bpp, (msb) 1R 2G 1B(lsb).
		/// </summary>
		PackedRGB4,
		/// <summary>
		/// Packed RGB 8:8:8, 4bpp, (msb) 1R 2G 1B(lsb), high nibble first.
		/// </summary>
		PackedRGB4Byte,
		/// <summary>
		/// NV12 comes before NV21 and is described by the "as above" note on NV21, so the two must
		/// stay side by side in this order.
		/// </summary>
		NV12,
		/// <summary>
		/// as above, but U and V bytes are swapped.
		/// </summary>
		NV21,
		/// <summary>
		/// packed BGRA 8:8:8:8, 32bpp, BGRABGRA...
		/// </summary>
		PackedRGB32_1,
		/// <summary>
		/// packed RGBA 8:8:8:8, 32bpp, RGBARGBA...
		/// </summary>
		PackedBGR32_1,
		/// <summary>
		/// Y , 16bpp.
		/// </summary>
		Grayscale16BigEndian,
		/// <summary>
		/// Y , 16bpp.
		/// </summary>
		Grayscale16LittleEndian
	}
}
