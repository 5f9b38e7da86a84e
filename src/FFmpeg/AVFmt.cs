/*
 * Declares the bit flags and modes for opening, seeking, indexing and parsing media streams, and
 * the delegate shapes of custom I/O callbacks. The packet, seek and interrupt callbacks each
 * receive the caller's opaque object first, and the seek callback takes its origin as an AVSeek
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
    /// <summary>
    /// Single bits, so they combine with |; for example BACKWARD | FRAME is 9.
    /// </summary>
    [Flags]
    public enum AVSeekFlag
    {
        NONE = 0,
        BACKWARD = 1 << 0,
        BYTE = 1 << 1,
        ANY = 1 << 2,
        FRAME = 1 << 3,
    }

    [Flags]
    public enum AVFMTCTX
    {
        None = 0,
        NOHEADER = 0x0001,
        UNSEEKABLE = 0x0002,
    }

    /// <summary>
    /// Auto is -1, so it stays distinct from Default at 0.
    /// </summary>
    public enum AVFmtAvoidNegTS
    {
        Default = 0,
        Auto = -1,
        MakeNonNegative = 1,
        MakeZero = 2,
    }

    [Flags]
    public enum AVFmtEventFlags
    {
        None = 0,
        METADATA_UPDATED = 0x0001
    }

    [Flags]
    public enum AVIndexFlags
    {
        None = 0,
        KeyFrame = 0x0001,
        DiscardFrame = 0x0002,
    }

    public enum AVIODirEntryType
    {
        UNKNOWN,
        BLOCK_DEVICE,
        CHARACTER_DEVICE,
        DIRECTORY,
        NAMED_PIPE,
        SYMBOLIC_LINK,
        SOCKET,
        FILE,
        SERVER,
        SHARE,
        WORKGROUP,
    }

    public delegate int AVIOPacketCB(object opaque, IntPtr buf, int buf_size);

    /// <summary>
    /// U1 marshals the returned bool as a single byte instead of the four-byte BOOL used by
    /// default.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool AVIOInterruptCB(object opaque);

    public delegate int AVIOSeekCB(object opaque, long offset, AVSeek whence);

    [Flags]
    public enum AVSeek
    {
        /// <summary>
        /// SET, CUR and END are exclusive origins in the low values; SIZE and FORCE sit in higher
        /// bits and are ORed on, for example END | FORCE is 0x20002.
        /// </summary>
        CUR = 1,
        END =2,
        SET = 0,
        SIZE = 0x10000,
        FORCE = 0x20000
    }

    [Flags]
    public enum AVfmt
    {
        NOFILE = 0x0001,
        NEEDNUMBER = 0x0002,
        SHOW_IDS = 0x0008,
        RAWPICTURE = 0x0020,
        GLOBALHEADER = 0x0040,
        NOTIMESTAMPS = 0x0080,
        GENERIC_INDEX = 0x0100,
        TS_DISCONT = 0x0200,
        VARIABLE_FPS = 0x0400,
        NODIMENSIONS = 0x0800,
        NOSTREAMS = 0x1000,
        NOBINSEARCH = 0x2000,
        NOGENSEARCH = 0x4000,
        NO_BYTE_SEEK = 0x8000,
        ALLOW_FLUSH = 0x00010000,
        TS_NONSTRICT = 0x00020000,
        TS_NEGATIVE = 0x00040000,
        SEEK_TO_PTS = 0x04000000,
    }

    [Flags]
    public enum AVfmtFlag
    {
        GENPTS = 0x0001,
        IGNIDX = 0x0002,
        NONBLOCK = 0x0004,
        IGNDTS = 0x0008,
        NOFILLIN = 0x0010,
        NOPARSE = 0x0020,
        NOBUFFER = 0x0040,
        CUSTOM_IO = 0x0080,
        DISCARD_CORRUPT = 0x0100,
        FLUSH_PACKETS = 0x0200,
        BITEXACT = 0x0400,
        MP4A_LATM = 0x8000,
        SORT_DTS = 0x10000,
        PRIV_OPT = 0x20000,
        KEEP_SIDE_DATA = 0x40000,
        FAST_SEEK = 0x80000,
        SHORTEST = 0x100000,
        AUTO_BSF = 0x200000,
    }

    public enum AVProgramFlags
    {
        None = 0,
        Running = 1,
    }

    public enum AVPtsWrap
    {
        Ignore = 0,
        AddOffset = 1,
        SubOffset = -1,
    }

    public enum AVStreamParseType : uint
    {
        NONE,
        FULL,
        HEADERS,
        TIMESTAMPS,
        FULL_ONCE,
        /// <summary>
        /// Character codes shifted into the top three bytes: 0x57 &lt;&lt; 24, 0x41 &lt;&lt; 16 and
        /// 0x52 &lt;&lt; 8 sum to 0x57415200, leaving the low byte zero.
        /// </summary>
        FULL_RAW = ( 'W' << 24 ) + ( 'A' << 16 ) + ( 'R' << 8 )
    }

    [Flags]
    public enum AVStreamEventFlag
    {
        None = 0,
        METADATA_UPDATED = 0x0001
    }

    public enum AVTimebaseSource
    {
        /// <summary>
        /// Starting at -1 makes DECODER 0, DEMUXER 1 and FRAMERATE 2.
        /// </summary>
        AUTO = -1,
        DECODER,
        DEMUXER,
        FRAMERATE
    }

    public enum UrlProtocolFlags
    {
        None = 0,
        NESTED_SCHEME = 1,
        NETWORK = 2,
    }
}
