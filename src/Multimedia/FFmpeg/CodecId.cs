namespace Multimedia.FFmpeg
{
	/// <summary>
	/// Defines codec identifications.
	/// </summary>
	public enum CodecId
	{
		/// <summary>
		/// Undefined codec. /Invalid state.
		/// </summary>
		None = 0,
		/// <summary>
		/// Members without an initializer take the previous value plus one, so inserting or
		/// reordering a member shifts every later number and breaks the match with the native
		/// library's codec numbers.
		/// </summary>
		Mpeg1Video,
		Mpeg2Video,
		Mpeg2VideoXVMC,
		/// <summary>
		/// H261
		/// </summary>
		H261, 
		/// <summary>
		/// H263
		/// </summary>
		H263,
		RealVideo10,
		RealVideo20,
		MotionJPEG,
		MotionJpegB,
		LJpeg,
		Sp5X,
		JpegLS,
		Mpeg4,
		RawVideo,
		MicrosoftMpeg4V1,
		MicrosoftMpeg4V2,
		MicrosoftMpeg4V3,
		WindowMediaVideo1,
		WindowMediaVideo2,
		H263Proogressive,
		H263Interlaced,
		FlashVideoEncoderV1,
		SVQ1,
		SVQ3,
		DVVideo,
		HuffYUV,
		CreativeYUV,
		H264,
		Indeo3,
		VP3,
		Theora,
		ASV1,
		ASV2,
		FFV1,
		FourXM,
		VCR1,
		CLJR,
		MDEC,
		ROQ,
		InterplayVideo,
		XanWC3,
		XanWC4,
		RPZA,
		Cinepak,
		WsVQA,
		MSRLE,
		MicrosoftVideo1,
		IDCIN,
		EightBPS,
		SMC,
		FLIC,
		TrueMotion1,
		VMDVideo,
		MSZH,
		/// <summary>
		/// Represents the ZLIB (Lempel-Ziv lossless datacompression) archive format.
		/// </summary>
		ZLIB,
		QTRLE,
		SNOW,
		TSCC,
		ULTI,
		QDRAW,
		VIXL,
		QPEG,
		XviD,
		Png,
		Ppm,
		PBM,
		PGM,
		PGMYUV,
		PAM,
		FFVHUFF,
		RV30,
		RV40,
		VC1,
		WMV3,
		LOCO,
		WNV1,
		AASC,
		Indeo2,
		FRAPS,
		TrueMotion2,
		BMP,
		CSCD,
		MMVideo,
		ZMBV,
		AVS,
		SmackVideo,
		NUV,
		KMVC,
		FlashSV,
		CAVS,
		Jpeg2000,
		VMNC,
		VP5,
		VP6,
		VP6F,
		TARGA,
		DSICINVideo,
		TIERTEXSEQVideo,
		TIFF,
		GIF,
		FFH264,
		DXA,
		DNXHD,
		THP,
		SGI,
		C93,
		/// <summary>
		/// Bethesda VID video codec
		/// </summary>
		BETHSOFTVID,
		PTX,
		TXD,
		/// <summary>
		/// Audio codecs start a new block at 0x10000, so the video members above can grow without
		/// colliding with these values.
		/// </summary>
		PCM_S16LE = 0x10000,
		PCM_S16BE,
		PCM_U16LE,
		PCM_U16BE,
		PCM_S8,
		PCM_U8,
		PCM_MULAW,
		PCM_ALAW,
		PCM_S32LE,
		PCM_S32BE,
		PCM_U32LE,
		PCM_U32BE,
		PCM_S24LE,
		PCM_S24BE,
		PCM_U24LE,
		PCM_U24BE,
		PCM_S24DAUD,
		/// <summary>
		/// Apple IMA4 ADPCM.
		/// </summary>
		ADPCM_IMA_QT = 0x11000,
		ADPCM_IMA_WAV,
		ADPCM_IMA_DK3,
		ADPCM_IMA_DK4,
		ADPCM_IMA_WS,
		ADPCM_IMA_SMJPEG,
		/// <summary>
		/// Microsoft ADPCM.
		/// </summary>
		ADPCM_MS,
		ADPCM_4XM,
		ADPCM_XA,
		ADPCM_ADX,
		ADPCM_EA,
		ADPCM_G726,
		ADPCM_CT,
		ADPCM_SWF,
		ADPCM_YAMAHA,
		ADPCM_SBPRO_4,
		ADPCM_SBPRO_3,
		ADPCM_SBPRO_2,
		ADPCM_THP,
		/// <summary>
		/// Adaptive Multi-Rate NarrowBand.
		/// </summary>
		AMR_NB = 0x12000,
		/// <summary>
		/// Adaptive Multi-Rate WideBand.
		/// </summary>
		AMR_WB,
		RA_144 = 0x13000,
		RA_288,
		ROQ_DPCM = 0x14000,
		/// <summary>
		/// Interplay DPCM.
		/// </summary>
		INTERPLAY_DPCM,
		XAN_DPCM,
		SOL_DPCM,
		/// <summary>
		/// This block starts at 0x15000, so Mp2 is 86016 and Mp3 follows as 86017.
		/// </summary>
		Mp2 = 0x15000,
		Mp3,
		Aac,
		Mpeg4Aac,
		Ac3,
		Dts,
		OggVorbis,
		DvAudio,
		WMAV1,
		WMAV2,
		Mace3,
		Mace6,
		VMDAudio,
		Sonic,
		SonicLs,
		Flac,
		Mp3ADU,
		Mp3ON4,
		Shorten,
		AppleLossless,
		WestwoodSnd1,
		GSM,
		QDM2,
		CookCodec,
		TrueSpeech,
		TTA,
		SmackAudio,
		QCELP,
		WAVPACK,
		DSICINAUDIO,
		IMC,
		MUSEPACK7,
		MLP,
		GSM_MS,
		Atrac3,
		/// <summary>
		/// Subtitle codecs start at 0x17000, so DvdSubtitle is 94208 and DvbSubtitle is 94209.
		/// </summary>
		DvdSubtitle = 0x17000,
		DvbSubtitle,
		/// <summary>
		/// Mpeg2TS sits apart at 0x20000, away from every codec block above.
		/// </summary>
		Mpeg2TS = 0x20000
	}
}
