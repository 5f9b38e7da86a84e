using System;

namespace FFmpeg
{
    /// <summary>
    /// Only one non-zero bit exists, so NONE and EXPERIMENTAL are the whole range.
    /// </summary>
    [Flags]
    public enum AV_HWACCEL_CODEC_CAP
    {
        NONE = 0,
        EXPERIMENTAL = 0x200,
    };

    /// <summary>
    /// Bits 0 to 2 can be combined; ALLOW_PROFILE_MISMATCH carries the risk described in its own
    /// note.
    /// </summary>
    [Flags]
    public enum AV_HWACCEL_FLAG
    {
        NONE = 0,
        IGNORE_LEVEL = ( 1 << 0 ),
        ALLOW_HIGH_DEPTH = ( 1 << 1 ),
        /**
         * Hardware acceleration should still be attempted for decoding when the
         * codec profile does not match the reported capabilities of the hardware.
         *
         * For example, this can be used to try to decode baseline profile H.264
         * streams in hardware - it will often succeed, because many streams marked
         * as baseline profile actually conform to constrained baseline profile.
         *
         * @warning If the stream is actually not supported then the behaviour is
         * undefined, and may include returning entirely incorrect output
         * while indicating success.
         */
        ALLOW_PROFILE_MISMATCH = ( 1 << 2 )
    };

}
