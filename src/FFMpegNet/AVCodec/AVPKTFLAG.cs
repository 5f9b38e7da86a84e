namespace FFMpegNet.AVCodec
{
    // Packets which belong to a stream
    public enum AVPKTFLAG
    {
        // Signals that this is a keyframe for the stream it belongs to
        KEY=0x0001,
    }
}
