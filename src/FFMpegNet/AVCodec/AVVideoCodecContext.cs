namespace FFMpegNet.AVCodec
{
    public unsafe partial class AVVideoCodecContext
    {
        /// <summary>
        /// Encodes a picture into the packet. Returns the packet's size, 0 when the encoder gave
        /// no packet, or a negative library error code.
        /// </summary>
        public override int Encode(AVPacket packet, AVFrame input)
        {
            int gotPacket;
            int ret = Module1.avcodec_encode_video2(_avCodecContext, packet._avPacket, input._avFrame, &gotPacket);
            return (ret < 0 || gotPacket == 0) ? ret : packet.Size;
        }
    }
}
