/*
 * Marker kinds numbered from zero in order, HEADER 0 to FLUSH_POINT 5.
 */
namespace FFmpeg
{
    public enum AVIODataMarkerType
    {
        HEADER,
        SYNC_POINT,
        BOUNDARY_POINT,
        UNKNOWN,
        TRAILER,
        FLUSH_POINT
    }
}
