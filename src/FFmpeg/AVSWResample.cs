namespace FFmpeg
{
    /// <summary>
    /// NS is set to 64 so the noise-shaping kinds follow from 65 in order.
    /// </summary>
    public enum SwrDitherType
    {
        NONE = 0,
        RECTANGULAR,
        TRIANGULAR,
        TRIANGULAR_HIGHPASS,

        NS = 64,            ///< not part of API/ABI
        NS_LIPSHITZ,
        NS_F_WEIGHTED,
        NS_MODIFIED_E_WEIGHTED,
        NS_IMPROVED_E_WEIGHTED,
        NS_SHIBATA,
        NS_LOW_SHIBATA,
        NS_HIGH_SHIBATA,
    }

    public enum SwrEngine
    {
        SWR,
        SOXR
    }

    public enum SwrFilterType
    {
        CUBIC,              ///< Cubic
        BLACKMAN_NUTTALL,   ///< Blackman Nuttall Windowed Sinc
        KAISER,             ///< Kaiser Windowed Sinc
    }

    /// <summary>
    /// No Flags attribute; RESAMPLE is the only bit.
    /// </summary>
    public enum SwrFlags
    {
        NONE = 0,
        RESAMPLE = ( 1 << 0 ) ///< Force resampling even if equal sample rate
    }
}
