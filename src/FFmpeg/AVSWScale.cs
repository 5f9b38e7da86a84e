/*
 * Declares dithering modes and the algorithm and tweak bits ORed together into the software
 * scaler's flags.
 */
using System;

namespace FFmpeg
{
    public enum SwsDither
    {
        NONE,               ///< no dithering
        AUTO,               ///< automatic choice
        BAYER,              ///< ordered dither matrix
        ED,                 ///< error diffusion
        A_DITHER,           ///< arithmetic addition
        X_DITHER,           ///< arithmetic xor
        /// <summary>
        /// One past the last mode, so it equals 6, the count of modes.
        /// </summary>
        NB
    }

    [Flags]
    public enum SwsFlags
    {
        None = 0,
        /* scaling algorithms */
        FastBilinear = 1,
        Bilinear = 2,
        Bicubic = 4,
        X = 8,
        Point = 0x10,
        Area = 0x20,
        Bicublin = 0x40,
        Gauss = 0x80,
        Sinc = 0x100,
        Lanczos = 0x200,
        Spline = 0x400,
        /// <summary>
        /// Bits 16 and 17 hold a small field, not a flag: (flags &amp; 0x30000) &gt;&gt; 16 reads
        /// it, so 0x20000 gives 2; the next value, 16, is that shift count.
        /// </summary>
        SRC_V_CHR_DROP_MASK = 0x30000,
        SRC_V_CHR_DROP_SHIFT = 16,

        PARAM_DEFAULT = 123456,

        PRINT_INFO = 0x1000,

        /* tweaks */
        FULL_CHR_H_INT = 0x2000,
        FULL_CHR_H_INP = 0x4000,
        DIRECT_BGR = 0x8000,
        ACCURATE_RND = 0x40000,
        BITEXACT = 0x80000,
        ERROR_DIFFUSION = 0x800000,
    }
}
