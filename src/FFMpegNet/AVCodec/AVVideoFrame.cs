/*
 * Allocates a native frame and picture buffers for a pixel format and size, and owns both. Type 0
 * and manageMemory make AVFrame.Release free the picture with avpicture_free and then the frame.
 */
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
                // A negative result means the picture buffers could not be allocated. The
                // exception leaves isOk false, so the finally block runs the base Dispose check.
                if (Module1.avpicture_alloc((AVPicture*) _avFrame, (global::AVPixelFormat) pixelFormat, width, height) < 0)
                {
                    throw new System.ArgumentException("Failed to allocate the picture");
                }
                _avFrame->width = width;
                _avFrame->height = height;
                _avFrame->format = (int) pixelFormat;
                _avFrame->opaque = _avFrame;
                _avFrame->type = 0;
                // Set only after allocation has succeeded.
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
