using System;
using System.Linq;

namespace FFmpeg
{
    /// <summary>
    /// Values overlap across architectures: ALTIVEC, MMX and ARMV5TE share 0x0001, so a value only
    /// has meaning together with the running CPU family.
    /// </summary>
    public enum AV_CPU_FLAG : uint
    {
        NONE = 0,
        FORCE = 0x80000000,         /* force usage of selected flags (OR) */
        MMX = 0x0001,       /* standard MMX */
        MMXEXT = 0x0002,       /* SSE integer functions or AMD MMX ext */
        /// <summary>
        /// MMX2 is an alias of MMXEXT with the same bit.
        /// </summary>
        MMX2 = 0x0002,       /* SSE integer functions or AMD MMX ext */
        f3DNOW = 0x0004,       /* AMD 3DNOW */
        SSE = 0x0008,       /* SSE functions */
        SSE2 = 0x0010,       /* PIV SSE2 functions */
        SSE2SLOW = 0x40000000,     /* SSE2 supported, but usually not faster */
        f3DNOWEXT = 0x0020,       /* AMD 3DNowExt */
        SSE3 = 0x0040,       /* Prescott SSE3 functions */
        SSE3SLOW = 0x20000000,     /* SSE3 supported, but usually not faster */
        SSSE3 = 0x0080,       /* Conroe SSSE3 functions */
        ATOM = 0x10000000,       /* Atom processor, some SSSE3 instructions are slower */
        SSE4 = 0x0100,       /* Penryn SSE4.1 functions */
        SSE42 = 0x0200,       /* Nehalem SSE4.2 functions */
        AVX = 0x4000,       /* AVX functions: requires OS support even if YMM registers aren't used */
        AVXSLOW = 0x8000000,     /* AVX supported, but slow when using YMM registers (e.g. Bulldozer) */
        XOP = 0x0400,       /* Bulldozer XOP functions */
        FMA4 = 0x0800,       /* Bulldozer FMA4 functions */
        CMOV = 0x1000,       /* supports cmov instruction */
        /// <summary>
        /// AVX2 has the same value as AVXSLOW's neighbour list suggests care: AVX2 equals 0x8000,
        /// distinct from AVX at 0x4000.
        /// </summary>
        AVX2 = 0x8000,       /* AVX2 functions: requires OS support even if YMM registers aren't used */
        FMA3 = 0x00010000,     /* Haswell FMA3 functions */
        BMI1 = 0x00020000,     /* Bit Manipulation Instruction Set 1 */
        BMI2 = 0x00040000,     /* Bit Manipulation Instruction Set 2 */
        ALTIVEC = 0x0001,     /* standard */
        VSX = 0x0002,     /* ISA 2.06 */
        POWER8 = 0x0004,     /* ISA 2.07 */
        ARMV5TE = ( 1 << 0 ),
        ARMV6 = ( 1 << 1 ),
        ARMV6T2 = ( 1 << 2 ),
        VFP = ( 1 << 3 ),
        VFPV3 = ( 1 << 4 ),
        NEON = ( 1 << 5 ),
        ARMV8 = ( 1 << 6 ),
        /// <summary>
        /// Parsed as (16 * 1) &lt;&lt; 12, giving 1 &lt;&lt; 16, which equals FMA3's value.
        /// </summary>
        SETEND = (16 * 1 << 12),
    }

    public delegate AVRESULT GetBuffer2Handler( AVCodecContext s, AVFrame frame, int flags );

    public delegate void DrawHorizBandHandler( AVCodecContext s, AVFrame src, int[] offset, int y, int type, int height );

    /// <summary>
    /// fmt holds the candidate formats offered to the handler, which returns one of them.
    /// </summary>
    public delegate AVPixelFormat GetFormatHandler( AVCodecContext s, AVPixelFormat[] fmt );

    public enum FF_CODEC_PROPERTY : uint
    {
        NONE = 0,
        LOSSLESS = 0x00000001,
        CLOSED_CAPTIONS = 0x00000002
    }

    [Flags]
    public enum AvPktFlag
    {
        None = 0,
        KEY = 0x0001,
        CORRUPT = 0x0002, ///< The packet content is corrupted
        DISCARD = 0x0004, /**< Flag is used to discard packets which are required to maintain valid
                                      *   decoder state but are not required for output and should be dropped
                                      *   after decoding.*/
        TRUSTED = 0x0008, ///< The packet comes from a trusted source.
        DISPOSABLE = 0x0010, /**< Flag is used to indicate packets that contain frames that can
                                      *   be discarded by the decoder.  I.e. Non-reference frames.*/
    }

    /// <summary>
    /// Profile numbers are only unique within one codec; many names share a value, so ToString on a
    /// value may print a member from another codec.
    /// </summary>
    public enum Profile
    {
        UNKNOWN = -99,
        RESERVED = -100,

        AAC_MAIN = 0,
        AAC_LOW = 1,
        AAC_SSR = 2,
        AAC_LTP = 3,
        AAC_HE = 4,
        AAC_HE_V2 = 28,
        AAC_LD = 22,
        AAC_ELD = 38,
        MPEG2_AAC_LOW = 128,
        MPEG2_AAC_HE = 131,

        /// <summary>
        /// DNXHR_LB to DNXHR_444 take 1 to 5 from DNXHD being 0.
        /// </summary>
        DNXHD = 0,
        DNXHR_LB,   //< DNxHR Line (Video) Bitrate Codec
        DNXHR_SQ,   //< DNxHR Square (Video) Bitrate Codec
        DNXHR_HQ,   //< DNxHR High Quality (Video) Bitrate Codec
        DNXHR_HQX,  //< DNxHR High Quality X (Video) Bitrate Codec
        DNXHR_444,  //< DNxHR 444 (Video) Bitrate Codec

        DTS = 20,
        DTS_ES = 30,
        DTS_96_24 = 40,
        DTS_HD_HRA = 50,
        DTS_HD_MA = 60,
        DTS_EXPRESS = 70,

        MPEG2_422 = 0,
        MPEG2_HIGH = 1,
        MPEG2_SS = 2,
        MPEG2_SNR_SCALABLE = 3,
        MPEG2_MAIN = 4,
        MPEG2_SIMPLE = 5,

        /// <summary>
        /// H264_CONSTRAINED and H264_INTRA are high bits OR'd onto a base profile number, as the
        /// combined members below show.
        /// </summary>
        H264_CONSTRAINED = ( 1 << 9 ),  // 8+1; constraint_set1_flag
        H264_INTRA = ( 1 << 11 ), // 8+3; constraint_set3_flag

        H264_BASELINE = 66,
        /// <summary>
        /// 66 | 512 gives 578.
        /// </summary>
        H264_CONSTRAINED_BASELINE = (H264_CONSTRAINED | H264_BASELINE),
        H264_MAIN = 77,
        H264_EXTENDED = 88,
        H264_HIGH = 100,
        H264_HIGH_10 = 110,
        /// <summary>
        /// 110 | 2048 gives 2158.
        /// </summary>
        H264_HIGH_10_INTRA = (H264_HIGH_10 | H264_INTRA),
        H264_MULTIVIEW_HIGH = 118,
        H264_HIGH_422 = 122,
        H264_HIGH_422_INTRA = (H264_HIGH_422 | H264_INTRA),
        H264_STEREO_HIGH = 128,
        H264_HIGH_444 = 144,
        H264_HIGH_444_PREDICTIVE = 244,
        /// <summary>
        /// Built from HIGH_444_PREDICTIVE (244), not HIGH_444 (144): 244 | 2048 gives 2292.
        /// </summary>
        H264_HIGH_444_INTRA = (H264_HIGH_444_PREDICTIVE | H264_INTRA),
        H264_CAVLC_444 = 44,

        VC1_SIMPLE = 0,
        VC1_MAIN = 1,
        VC1_COMPLEX = 2,
        VC1_ADVANCED = 3,

        MPEG4_SIMPLE = 0,
        MPEG4_SIMPLE_SCALABLE = 1,
        MPEG4_CORE = 2,
        MPEG4_MAIN = 3,
        MPEG4_N_BIT = 4,
        MPEG4_SCALABLE_TEXTURE = 5,
        MPEG4_SIMPLE_FACE_ANIMATION = 6,
        MPEG4_BASIC_ANIMATED_TEXTURE = 7,
        MPEG4_HYBRID = 8,
        MPEG4_ADVANCED_REAL_TIME = 9,
        MPEG4_CORE_SCALABLE = 10,
        MPEG4_ADVANCED_CODING = 11,
        MPEG4_ADVANCED_CORE = 12,
        MPEG4_ADVANCED_SCALABLE_TEXTURE = 13,
        MPEG4_SIMPLE_STUDIO = 14,
        MPEG4_ADVANCED_SIMPLE = 15,

        JPEG2000_CSTREAM_RESTRICTION_0 = 1,
        JPEG2000_CSTREAM_RESTRICTION_1 = 2,
        JPEG2000_CSTREAM_NO_RESTRICTION = 32768,
        JPEG2000_DCINEMA_2K = 3,
        JPEG2000_DCINEMA_4K = 4,

        VP9_0 = 0,
        VP9_1 = 1,
        VP9_2 = 2,
        VP9_3 = 3,

        HEVC_MAIN = 1,
        HEVC_MAIN_10 = 2,
        HEVC_MAIN_STILL_PICTURE = 3,
        HEVC_REXT = 4,

        AV1_MAIN = 0,
        AV1_HIGH = 1,
        AV1_PROFESSIONAL = 2,

        /// <summary>
        /// These values equal the JPEG start-of-frame marker codes.
        /// </summary>
        MJPEG_HUFFMAN_BASELINE_DCT = 0xc0,
        MJPEG_HUFFMAN_EXTENDED_SEQUENTIAL_DCT = 0xc1,
        MJPEG_HUFFMAN_PROGRESSIVE_DCT = 0xc2,
        MJPEG_HUFFMAN_LOSSLESS = 0xc3,
        MJPEG_JPEG_LS = 0xf7,

        SBC_MSBC = 1,

        PRORES_PROXY = 0,
        PRORES_LT = 1,
        PRORES_STANDARD = 2,
        PRORES_HQ = 3,
        PRORES_4444 = 4,
        PRORES_XQ = 5,
        /// <summary>
        /// ARIB values overlap the ProRes ones above.
        /// </summary>
        ARIB_PROFILE_A = 0,
        ARIB_PROFILE_C = 1,
    }

    [Flags]
    public enum AVFrameFlags
    {
        None = 0,
        CORRUPT = 0x0001 ///< The frame data may be corrupted, e.g. due to decoding errors.
    }

    [Flags]
    public enum AVSideDataParamChangeFlags
    {
        CHANNEL_COUNT = ( 1 << 0 ),
        CHANNEL_LAYOUT = ( 1 << 1 ),
        SAMPLE_RATE = ( 1 << 2 ),
        DIMENSIONS = ( 1 << 3 )
    }

    /// <summary>
    /// Values follow declaration order from _2D as 0; the layout notes below are for each member.
    /// </summary>
    public enum AVStereo3DType
    {
        _2D,

        /**
         * Views are next to each other.
         *
         *    LLLLRRRR
         *    LLLLRRRR
         *    LLLLRRRR
         *    ...
         */
        SIDEBYSIDE,

        /**
         * Views are on top of each other.
         *
         *    LLLLLLLL
         *    LLLLLLLL
         *    RRRRRRRR
         *    RRRRRRRR
         */
        TOPBOTTOM,

        /**
         * Views are alternated temporally.
         *
         *    frame0   frame1   frame2   ...
         *    LLLLLLLL RRRRRRRR LLLLLLLL
         *    LLLLLLLL RRRRRRRR LLLLLLLL
         *    LLLLLLLL RRRRRRRR LLLLLLLL
         *    ...      ...      ...
         */
        FRAMESEQUENCE,

        /**
         * Views are packed in a checkerboard-like structure per pixel.
         *
         *    LRLRLRLR
         *    RLRLRLRL
         *    LRLRLRLR
         *    ...
         */
        CHECKERBOARD,

        /**
         * Views are next to each other, but when upscaling
         * apply a checkerboard pattern.
         *
         *    LLLLRRRR          L L L L    R R R R
         *    LLLLRRRR    ===>   L L L L  R R R R
         *    LLLLRRRR          L L L L    R R R R
         *    LLLLRRRR         L L L L    R R R R
         */
        SIDEBYSIDE_QUINCUNX,

        /**
         * Views are packed per line, as if interlaced.
         *
         *    LLLLLLLL
         *    RRRRRRRR
         *    LLLLLLLL
         *    ...
         */
        LINES,

        /**
         * Views are packed per column.
         *
         *    LRLRLRLR
         *    LRLRLRLR
         *    LRLRLRLR
         *    ...
         */
        COLUMNS,
    };

    public enum AVStereo3DFlags
    {
        None = 0,
        Invert = 1
    };

    public enum AVSubtitleType
    {
        NONE,
        BITMAP,         ///< A bitmap, pict will be set
        TEXT,                   /**
                                         * Plain text, the text field must be set by the decoder and is
                                         * authoritative. ass and pict fields may contain approximations.
                                         */
        ASS                     /// < Formatted text, the ass field must be set by the decoder and is
                                // authoritative. pict and text fields may contain approximations.
    }

    /// <summary>
    /// No Flags attribute although members are distinct bits meant to combine.
    /// </summary>
    public enum ErrorConcealment
    {
        None = 0,
        GUESS_MVS = 1,
        DEBLOCK = 2,
        FAVOR_INTER = 256
    }

    [Flags]
    public enum ErrorRecognition
    {
        None = 0,
        CRCCHECK = 1, ///< Verify embedded CRCs.
        BITSTREAM = 2, ///< Detect bitstream specification deviations.
        BUFFER = 4, ///< Detect improper bitstream length.
        EXPLODE = 8, ///< Abort decoding on minor error detection.
        /// <summary>
        /// Bits jump from 8 to 1 &lt;&lt; 15; each must keep its native value.
        /// </summary>
        IGNORE_ERR = ( 1 << 15 ), ///< Ignore errors and continue.
        CAREFUL = ( 1 << 16 ), ///< Consider things that violate the spec, are fast to calculate and have not been seen in the wild as errors.
        COMPLIANT = ( 1 << 17 ), ///< Consider all spec non compliancies as errors.
        AGGRESSIVE = ( 1 << 18 ), ///< Consider things that a sane encoder/muxer should not do as an error.
    }

    [Flags]
    public enum FDebugFlags
    {
        None = 0,
        TS = 1
    }

    /// <summary>
    /// AC_VLC is 0, the same as None, so it cannot be tested as a bit.
    /// </summary>
    [Flags]
    public enum FFBug
    {
        None = 0,
        AUTODETECT = 1, ///< autodetection
        OLD_MSMPEG4 = 2,
        XVID_ILACE = 4,
        UMP4 = 8,
        NO_PADDING = 16,
        AMV = 32,
        AC_VLC = 0, ///< Will be removed, libavcodec can now handle these non-compliant files by default.
        QPEL_CHROMA = 64,
        STD_QPEL = 128, ///< Old standard qpel (for backward compatibility).
        QPEL_CHROMA2 = 256,
        DIRECT_BLOCKSIZE = 512,
        EDGE = 1024,
        HPEL_CHROMA = 2048,
        DC_CLIP = 4096,
        MS = 8192, ///< Workaround for Microsoft-produced abominations.
        TRUNCATED = 16384,
        /// <summary>
        /// 0x8000 is 1 &lt;&lt; 15, the next bit after TRUNCATED.
        /// </summary>
        IEDGE = 0x00008000,
    }

    public enum FFCoderType
    {
        VLC = 0,
        AC,
        RAW,
        RLE,
        DEFLATE,
    }

    /// <summary>
    /// Signed scale from strictest (2) to most lax (-2); a larger value means stricter.
    /// </summary>
    public enum FFCompliance
    {
        COMPLIANCE_VERY_STRICT = 2, ///< Strictly conform to an older more strict version of the spec or reference software.
        COMPLIANCE_STRICT = 1, ///< Strictly conform to all the things in the spec no matter what consequences.
        COMPLIANCE_NORMAL = 0,
        COMPLIANCE_UNOFFICIAL = -1, ///< Allow unofficial extensions
        COMPLIANCE_EXPERIMENTAL = -2, ///< Allow non-standardized experimental things.
    }

    /// <summary>
    /// MMX is 3 from auto numbering; ALTIVEC jumps to 5 so FAAN becomes 6.
    /// </summary>
    public enum FFDct
    {
        AUTO = 0,           /// autoselect a good one (default)
        FASTINT,            ///< fast integer
        INT,                ///< accurate integer
        MMX,
        ALTIVEC = 5,
        FAAN,               ///< floating point AAN DCT
    }

    [Flags]
    public enum FFDebug
    {
        None = 0,
        PICT_INFO = 1, ///< Picture info: print picture type.
        RC = 2, ///< Rate control.
        BITSTREAM = 4,
        MB_TYPE = 8, ///< Macroblock (MB) type.
        QP = 16, ///< Per-block quantization parameter (QP).
        MV = 32, ///< Motion vector.
        DCT_COEFF = 64,
        SKIP = 128, ///< Deprecated, use skip_idct
        STARTCODE = 256,
        PTS = 512, ///< numbers of pts and durations on the screen.
        ER = 1024, ///< Error resilience.
        MMCO = 2048, ///< Memory Management Control Operations (H.264).
        BUGS = 4096,
        VIS_QP = 8192, ///< Visualize quantization parameter (QP), lower QP are tinted greener. Requires decoding with export_mvs enabled.
        VIS_MB_TYPE = 16384, ///< Macroblock type visualization, `p` P-frame, `i` for intra frames.
        BUFFERS = 32768, ///< Picture buffer allocations.
        THREADS = 65536, ///< Per-thread timing information.
        /// <summary>
        /// NOMC sits at bit 24, leaving bits 17 to 23 unused.
        /// </summary>
        NOMC = 16777216 // 1 << 24
    }

    [Flags]
    public enum FFDebugMV
    {
        None = 0,
        VIS_MV_P_FOR = 1, ///< Visualize forward predicted MVs of P-frames
        VIS_MV_B_FOR = 2, ///< Visualize forward predicted MVs of B-frames
        VIS_MV_B_BACK = 4, ///< Visualize backward predicted MVs of B-frames
    }

    /// <summary>
    /// Values 12 and below 8 are not defined here.
    /// </summary>
    public enum FFDtg
    {
        None = 0, ///< empty first element for bitstream variable
        AFD_SAME = 8, /// Coded Frame Size equals Image Area Size, image area SAR = coded frame SAR.
        AFD_4_3 = 9, /// Image Area Size always results to SAR of 4:3.
        AFD_16_9 = 10, /// Image Area Size always results to SAR of 16:9.
        AFD_14_9 = 11, /// Image Area Size always results to SAR of 14:9.
        AFD_4_3_SP_14_9 = 13, /// Coded Frame Size is 16:9 and Image Area is 4:3 with shoot and protect 14:9 center.
        AFD_16_9_SP_14_9 = 14, /// Coded Frame Size is 16:9 and Image Area is 16:9 with shoot and protect 14:9 center.
        AFD_SP_4_3 = 15, /// Coded Frame Size is 16:9 and Image Area is 4:3 with shoot and protect 4:3 center.
    }

    public enum FFMbDecision
    {
        SIMPLE = 0, ///< uses mb_cmp
        BITS = 1, ///< chooses the one which needs the fewest bits
        RD = 2, ///< rate distortion
    }

    /// <summary>
    /// L0, L1 and L0L1 are unions of the per-list prediction bits, so test them with a mask, not by
    /// equality.
    /// </summary>
    public enum MbType
    {
        INTRA4x4 = (1 << 0),
        INTRA16x16 = (1 << 1),
        INTRA_PCM = (1 << 2),
        MB_16x16 = (1 << 3),
        MB_16x8 = (1 << 4),
        MB_8x16 = (1 << 5),
        MB_8x8 = (1 << 6),
        INTERLACED = (1 << 7),
        DIRECT2 = (1 << 8),
        ACPRED = (1 << 9),
        GMC = (1 << 10),
        SKIP = (1 << 11),
        P0L0 = (1 << 12),
        P1L0 = (1 << 13),
        P0L1 = (1 << 14),
        P1L1 = (1 << 15),
        L0 = (P0L0 | P1L0),
        L1 = (P0L1 | P1L1),
        L0L1 = (L0 | L1),
        QUANT = (1 << 16),
        CBP = (1 << 17)
    }

    [Flags]
    public enum SliceFlag
    {
        None = 0,
        CODED_ORDER = 0x0001, ///< draw_horiz_band() is called in coded order instead of display
        ALLOW_FIELD = 0x0002, ///< allow draw_horiz_band() with field slices (MPEG-2 field pictures)
        ALLOW_PLANE = 0x0004, ///< allow draw_horiz_band() with 2nd luma plane
    }

    public enum FFIdct
    {
        AUTO = 0,
        INT = 1,
        SIMPLE = 2,
        SIMPLEMMX = 3,
        LIBMPEG2MMX = 4,
        MMI = 5,
        ARM = 7,
        ALTIVEC = 8,
        SH4 = 9,
        SIMPLEARM = 10,
        H264 = 11,
        VP3 = 12,
        IPP = 13,
        XVIDMMX = 14,
        CAVS = 15,
        SIMPLEARMV5TE = 16,
        SIMPLEARMV6 = 17,
        SIMPLEVIS = 18,
        WMV2 = 19,
        FAAN = 20,
        EA = 21,
        SIMPLENEON = 22,
        SIMPLEALPHA = 23,
        BINK = 24,
    }

    public enum FFPred
    {
        LEFT = 0,
        PLANE = 1,
        MEDIAN = 2,
    }

    public enum FFQScaleType
    {
        MPEG1 = 0,
        MPEG2 = 1,
        H264 = 2,
        VP56 = 3,
    }

    public enum FF_SUB_CHARENC_MODE
    {
        DO_NOTHING = -1,
        AUTOMATIC = 0,
        PRE_DECODER = 1,
    }

    public enum FF_SUB_TEXT_FMT
    {
        ASS = 0,
        ASS_WITH_TIMINGS = 1,
    }

    /// <summary>
    /// AVParserFlags and ParserFlags hold the same bits; only this one has a zero member.
    /// </summary>
    [Flags]
    public enum AVParserFlags
    {
        NONE = 0,
        COMPLETE_FRAMES = 0x0001,
        ONCE = 0x0002,
        FETCHED_OFFSET = 0x0004,
        USE_CODEC_TS = 0x1000,
    }

    [Flags]
    public enum ParserFlags
    {
        COMPLETE_FRAMES = 0x0001,
        ONCE = 0x0002,
        FETCHED_OFFSET = 0x0004,
        USE_CODEC_TS = 0x1000,
    }

    /// <summary>
    /// Underlying type is uint so the CPU flags at 0x80000000 fit; Format values are small bit
    /// patterns that share bits, such as 420 at 0x19 containing 444 at 0x08.
    /// </summary>
    [Flags]
    public enum PPFlags : uint
    {
        None = 0,
        Cpu_MMX = 0x80000000,
        Cpu_MMX2 = 0x20000000,
        Cpu_3DNOW = 0x40000000,
        Cpu_ALTIVEC = 0x10000000,
        Cpu_AUTO = 0x00080000,
        Format_420 = 0x19,
        Format_422 = 0x09,
        Format_411 = 0x0A,
        Format_444 = 0x08,
        Format_440 = 0x18,
    }

    public enum DCTTransformType
    {
        DCT_II = 0,
        DCT_III,
        DCT_I,
        DST_I,
    }

    public enum RDFTransformType
    {
        DFT_R2C,
        IDFT_C2R,
        IDFT_R2C,
        DFT_C2R,
    }

    public enum ThreadType
    {
        FRAME = 1,
        SLICE = 2,
    }
}
