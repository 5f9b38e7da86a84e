using System.Runtime.ConstrainedExecution;

namespace FFMpegNet.AVCodec
{
    public unsafe class AVVideoFrame : AVFrame
    {
        public AVVideoFrame(AVUtil.AVPixelFormat pixelFormat, int width, int height)
        {
            bool isOk = false;
            try
            {
                _avFrame = Module1.avcodec_alloc_frame();
                // The return value of avpicture_alloc is ignored, so a failed allocation is not
                // detected here.
                Module1.avpicture_alloc((AVPicture*) _avFrame, (global::AVPixelFormat) pixelFormat, width, height);
                _avFrame->width = width;
                _avFrame->height = height;
                _avFrame->format = (int) pixelFormat;
                _avFrame->opaque = _avFrame;
                // Marks the frame for Release to free it with avpicture_free.
                _avFrame->type = 0;
                manageMemory = true;
                isOk = true;
            }
            finally
            {
                if (!isOk)
                {
                    base.Dispose(disposeManagedAndUnmanaged: true);
                }
            }
        }

        public int Width
        {
            get { return _avFrame->width; }
        }

        public int Height
        {
            get { return _avFrame->height; }
        }

        public AVUtil.AVPixelFormat AVPixelFormat
        {
            get { return (AVUtil.AVPixelFormat) _avFrame->format; }
        }
    }
}
