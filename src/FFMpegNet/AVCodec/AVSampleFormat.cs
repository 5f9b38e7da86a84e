namespace FFMpegNet.AVCodec
{
    /// <summary>
    /// Numbers must match the native enum because values are cast straight across; NONE is -1 so U8
    /// starts at 0.
    /// </summary>
    public enum AVSampleFormat 
    {
        NONE = -1,
        U8,          ///< unsigned 8 bits
        S16,         ///< signed 16 bits
        S32,         ///< signed 32 bits
        FLT,         ///< float
        DBL,         ///< double

        /// <summary>
        /// Planar formats keep each channel in its own buffer, while the packed ones above
        /// interleave channels.
        /// </summary>
        U8P,         ///< unsigned 8 bits, planar
        S16P,        ///< signed 16 bits, planar
        S32P,        ///< signed 32 bits, planar
        FLTP,        ///< float, planar
        DBLP,        ///< double, planar

        /// <summary>
        /// Count of formats, not a real format.
        /// </summary>
        NB
    };
}
