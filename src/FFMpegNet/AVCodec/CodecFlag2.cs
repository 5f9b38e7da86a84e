/*
 * Values for a second set of codec options, each a distinct power of two from 0x1 up to 0x100000.
 */
namespace FFMpegNet.AVCodec
{
    /// <summary>
    /// There is no Flags attribute, so OR-ed values still work with bitwise tests, but ToString
    /// prints them as a plain number rather than member names.
    /// </summary>
    public enum CodecFlag2
    {
        FAST = 0x00000001,
        STRICT_GOP = 0x00000002,
        NO_OUTPUT = 0x00000004,
        LOCAL_HEADER = 0x00000008,
        BPYRAMID = 0x00000010,
        WPRED = 0x00000020,
        MIXED_REFS = 0x00000040,
        _8X8DCT = 0x00000080,
        FASTPSKIP = 0x00000100,
        AUD = 0x00000200,
        BRDO = 0x00000400,
        INTRA_VLC = 0x00000800,
        MEMC_ONLY = 0x00001000,
        DROP_FRAME_TIMECODE = 0x00002000,
        SKIP_RD = 0x00004000,
        CHUNKS = 0x00008000,
        NON_LINEAR_QUANT = 0x00010000,
        BIT_RESERVOIR = 0x00020000,
        MBTREE = 0x00040000,
        PSY = 0x00080000,
        SSIM = 0x00100000,
    }
}
