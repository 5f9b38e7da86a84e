/*
 * Stream media kinds; NB is 5, the count from VIDEO through ATTACHMENT.
 */
namespace FFMpegNet.AVUtil
{
    public enum AVMediaType
    {
        UNKNOWN = -1,  ///< Usually treated as AVMEDIA_TYPE_DATA
        VIDEO,
        AUDIO,
        DATA,
        SUBTITLE,
        ATTACHMENT,
        NB
    };
}
