using System;
using System.Linq;

namespace FFmpeg
{
    /// <summary>
    /// READ_WRITE is READ | WRITE, so HasFlag(READ_WRITE) needs both bits.
    /// </summary>
    [Flags]
    public enum AvioFlag
    {
        None = 0,
        READ = 1,
        WRITE = 2,
        READ_WRITE = 3,
        NONBLOCK = 8,
        DIRECT = 0x8000
    };

    [Flags]
    public enum AV_PIX_FMT_FLAG
    {
        BE = ( 1 << 0 ),
        PAL = ( 1 << 1 ),
        BITSTREAM = ( 1 << 2 ),
        HWACCEL = ( 1 << 3 ),
        PLANAR = ( 1 << 4 ),
        RGB = ( 1 << 5 ),
        PSEUDOPAL = ( 1 << 6 ),
        ALPHA = ( 1 << 7 )
    }

    /// <summary>
    /// Powers of two, though the type carries no Flags attribute, so combined values print as
    /// numbers.
    /// </summary>
    public enum FFBufferHints
    {
        VALID = 1,
        READABLE = 2,
        PRESERVE = 4,
        REUSABLE = 8
    }

    public enum FFBufferType
    {
        INTERNAL = 1 << 0,
        USER = 1 << 1,
        SHARED = 1 << 2,
        COPY = 1 << 3,
    }

    /// <summary>
    /// Ordered lock operations; values 0 to 3 follow declaration order, so reordering changes the
    /// native meaning.
    /// </summary>
    public enum AVLockOp
    {
        CREATE,  /// < Create a mutex
        OBTAIN,  /// < Lock the mutex
        RELEASE, /// < Unlock the mutex
        DESTROY  /// < Free mutex resources
    }

    public delegate void AVLogCallback( AVBase avcl, int level, string fmt, IntPtr vl );

    [Flags]
    public enum AVLogFlags
    {
        None = 0,
        SKIP_REPEATED = 1,
        PRINT_LEVEL = 2
    }

    /// <summary>
    /// All is 0xFF and covers bits 0 to 7 only; FILTERING_PARAM at 1 &lt;&lt; 16 lies outside it.
    /// </summary>
    [Flags]
    public enum AVOptFlag
    {
        None = 0,
        All = 0xFF,
        ENCODING_PARAM = 1,
        DECODING_PARAM = 2,
        METADATA = 4,
        AUDIO_PARAM = 8,
        VIDEO_PARAM = 16,
        SUBTITLE_PARAM = 32,
        FILTERING_PARAM = ( 1 << 16 ),
        EXPORT = 64,
        READONLY = 128,
    }

    public enum AVOptFlag2 : uint
    {
        None = 0,
        IMPLICIT_KEY = 1,
    }

    public enum AVOptSearch
    {
        None = 0,
        CHILDREN = 0x0001,
        FAKE_OBJ = 0x0002,
    }

    public enum AVOptSerializeFlags
    {
        None = 0,
        SKIP_DEFAULTS = 0x00000001,
        OPT_FLAGS_EXACT = 0x00000002,
    }

    /// <summary>
    /// From IMAGE_SIZE on, each value packs four character codes, so these must stay exact; the
    /// first nine run 0 to 8 in order.
    /// </summary>
    public enum AVOptionType : uint
    {
        FLAGS,
        INT,
        INT64,
        DOUBLE,
        FLOAT,
        STRING,
        RATIONAL,
        BINARY,
        DICT,
        OPT_CONST = 128,
        IMAGE_SIZE = 0x53495A45,
        PIXEL_FMT = 0x50464D54,
        SAMPLE_FMT = 0x53464D54,
        VIDEO_RATE = 0x56524154,
        DURATION = 0x44555220,
        COLOR = 0x434F4C52,
        CHANNEL_LAYOUT = 0x43484C41,
    }

    /// <summary>
    /// Value 4 is unused; PASS_MINMAX is a separate bit that can be OR'd onto one rounding mode.
    /// </summary>
    public enum AVRounding
    {
        ZERO = 0,      ///< Round toward zero.
        INF = 1,      ///< Round away from zero.
        DOWN = 2,      ///< Round toward -infinity.
        UP = 3,      ///< Round toward +infinity.
        NEAR_INF = 5,      ///< Round to nearest and halfway cases away from zero.
        PASS_MINMAX = 8192,    ///< Flag to pass INT64_MIN/MAX through instead of rescaling, this avoids special cases for AV_NOPTS_VALUE
    }

    /// <summary>
    /// Values follow declaration order from NONE as 0; inserting a member shifts every later value.
    /// </summary>
    public enum AVHWDeviceType
    {
        NONE,
        VDPAU,
        CUDA,
        VAAPI,
        DXVA2,
        QSV,
        VIDEOTOOLBOX,
        D3D11VA,
        DRM,
        OPENCL,
        MEDIACODEC
    }

    public enum AVPictureStructure
    {
        UNKNOWN,
        TOP_FIELD,
        BOTTOM_FIELD,
        FRAME,          ///< coded as frame
    }

    [Flags]
    public enum FFDecodeError
    {
        None = 0,
        InvalidBitstream = 1,
        MissingReference = 2
    }

    [Flags]
    public enum FFLoss
    {
        NONE = 0,
        RESOLUTION = 1, ///< loss due to resolution change
        DEPTH = 2, ///< loss due to color depth change
        COLORSPACE = 4, ///< loss due to color space conversion
        ALPHA = 8, ///< loss of alpha bits
        COLORQUANT = 16, ///< loss due to color quantization
        CHROMA = 32, ///< loss of chroma (e.g. RGB to gray conversion)
    }

    /// <summary>
    /// Bit flags; a configuration can report several methods at once.
    /// </summary>
    [Flags]
    public enum AV_CODEC_HW_CONFIG_METHOD
    {
        HW_DEVICE_CTX = 0x01,
        HW_FRAMES_CTX = 0x02,
        INTERNAL = 0x04,
        AD_HOC = 0x08
    }

    /// <summary>
    /// av_log levels; LOG_C adds a colour above the low byte.
    /// </summary>
    public enum AVLogLevel
    {
        QUIET = -8,
        PANIC = 0,
        FATAL = 8,
        ERROR = 16,
        WARNING = 24,
        INFO = 32,
        VERBOSE = 40,
        DEBUG = 48,
        TRACE = 56
    }

    public enum AVClassCategory
    {
        NA = 0,
        INPUT,
        OUTPUT,
        MUXER,
        DEMUXER,
        ENCODER,
        DECODER,
        FILTER,
        BITSTREAM_FILTER,
        SWSCALER,
        SWRESAMPLER,
        DEVICE_VIDEO_OUTPUT = 40,
        DEVICE_VIDEO_INPUT,
        DEVICE_AUDIO_OUTPUT,
        DEVICE_AUDIO_INPUT,
        DEVICE_OUTPUT,
        DEVICE_INPUT
    }

    /// <summary>
    /// The predefined CRC tables of av_crc_get_table.
    /// </summary>
    public enum AVCRCId
    {
        CRC_8_ATM,
        CRC_16_ANSI,
        CRC_16_CCITT,
        CRC_32_IEEE,
        CRC_32_IEEE_LE,
        CRC_16_ANSI_LE,
        CRC_24_IEEE,
        CRC_8_EBU
    }

    [Flags]
    public enum AVDictFlags
    {
        NONE = 0,
        MATCH_CASE = 1,
        IGNORE_SUFFIX = 2,
        DONT_STRDUP_KEY = 4,
        DONT_STRDUP_VAL = 8,
        DONT_OVERWRITE = 16,
        APPEND = 32,
        MULTIKEY = 64
    }

    public enum AVFrameSideDataType
    {
        PANSCAN,
        A53_CC,
        STEREO3D,
        MATRIXENCODING,
        DOWNMIX_INFO,
        REPLAYGAIN,
        DISPLAYMATRIX,
        AFD,
        MOTION_VECTORS,
        SKIP_SAMPLES,
        AUDIO_SERVICE_TYPE,
        MASTERING_DISPLAY_METADATA,
        GOP_TIMECODE,
        SPHERICAL,
        CONTENT_LIGHT_LEVEL,
        ICC_PROFILE,
        S12M_TIMECODE,
        DYNAMIC_HDR_PLUS,
        REGIONS_OF_INTEREST,
        VIDEO_ENC_PARAMS,
        SEI_UNREGISTERED,
        FILM_GRAIN_PARAMS,
        DETECTION_BBOXES,
        DOVI_RPU_BUFFER,
        DOVI_METADATA,
        DYNAMIC_HDR_VIVID
    }
}
