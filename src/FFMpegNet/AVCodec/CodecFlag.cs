using System;

namespace FFMpegNet.AVCodec
{
    /// <summary>
    /// Values are native codec flag bits and are combined with bitwise OR.
    /// </summary>
    [Flags]
    public enum CodecFlag
    {
        NONE=0,

        /// <summary>
        /// Bit values are not in order; OBMC, H263P_AIV and LOOP_FILTER below fill the low gaps.
        /// </summary>
        QSCALE = 0x0002,

        //use four motion vector by macroblock (mpeg4)
        _4MV = 0x0004,

        QPEL=0x0010,
        GMC=0x0020,

        MV0=0x0040,

        PART=0x0080,

        INPUT_PRESERVED=0x0100,

        PASS1=0x0200,

        PASS2=0x0400,

        EXTERN_HUFF=0x1000,
        GRAY=0x2000,
        EMU_EDGE=0x4000,
        PSNR=0x8000,
        NORMALIZE_AQP=0x00020000,
        INTERLACED_DCT=0x00040000,
        LOW_DELAY=0x00080000,
        ALT_SCAN=0x00100000,

        //store stream global header in extra_data so it can be used by mpeg4 muxer
        GLOBAL_HEADER=0x00400000,
        BITEXACT=0x00800000,
        AC_PRED=0x01000000,
        H263P_UMV=0x02000000,
        CBP_RD=0x04000000,
        QP_RD=0x08000000,
        H263P_AIV=0x00000008,
        OBMC=0x00000001,
        LOOP_FILTER=0x00000800,
        H263P_SLICE_STRUCT=0x10000000,
        INTERLACED_ME=0x20000000,
        SVCD_SCAN_OFFSET=0x40000000,
        /// <summary>
        /// 0x80000000 does not fit a positive int, so unchecked gives the negative sign bit with
        /// the same bit pattern.
        /// </summary>
        CLOSED_GOP=unchecked((int)0x80000000),
        TRUNCATED=0x00010000,
    }
}
