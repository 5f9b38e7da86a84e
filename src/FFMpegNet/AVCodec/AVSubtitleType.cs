namespace FFMpegNet.AVCodec
{
    /// <summary>
    /// Numbering starts at 0 with no explicit values, so order must not change.
    /// </summary>
    public enum AVSubtitleType
    {
        SUBTITLE_NONE,
        /// <summary>
        /// Only bitmap subtitles carry a picture; text and ASS leave pict NULL.
        /// </summary>
        SUBTITLE_BITMAP,                ///< A bitmap, pict will be set
        SUBTITLE_TEXT,                  ///< plain text, the text field must be set by the decoder and is authoritative. pict will be NULL.
        SUBTITLE_ASS,                   ///< Formatted text, the ass field must be set by the decoder and is authoritative. pict will be NULL.
    }
}
