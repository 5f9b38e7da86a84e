/*
 * Bit flags that describe what a codec can do. The Flags attribute lets values be combined with
 * bitwise OR, and each member is its own power of two, so every bit can be tested on its own.
 */
using System;

namespace FFMpegNet.AVCodec
{
    [Flags]
    public enum CodecCap
    {
        NONE = 0,

        //decoder!
        DRAW_HORIZ_BAND = 0x0001,

        //decoder!
        DR1 = 0x0002,

        TRUNCATED = 0x0008,

        //hardware accelaration
        HWACCEL = 0x0010,

        //encoder!
        DELAY = 0x0020,

        //decoder!
        SMALL_LAST_FRAME = 0x0040,

        //hardware accelaration
        HWACCEL_VDPAU = 0x0080,

        //decoder...
        SUBFRAMES = 0x0100,

        EXPERIMENTAL = 0x0200,

        CHANNEL_CONF = 0x0400,
        NEG_LINESIZES = 0x0800,
        FRAME_THREADS = 0x1000,
        SLICE_THREADS = 0x2000,
        PARAM_CHANGE = 0x4000,
        AUTO_THREADS = 0x8000,
        VARIABLE_FRAME_SIZE = 0x10000,
        INTRA_ONLY = 0x40000000,
        /// <summary>
        /// 0x80000000 is larger than int.MaxValue, so the unchecked cast stores it as int.MinValue,
        /// the sign bit, and the enum keeps int as its underlying type.
        /// </summary>
        LOSSLESS = unchecked((int)0x80000000),
    }
}
