/*
 * Imports libswscale's format checks and its context lifecycle: sws_getContext builds a scaler,
 * sws_scale converts slices through it, and sws_freeContext releases it.
 */
using System.Runtime.InteropServices;

namespace FFMpegNet.SwScale
{
    /// <summary>
    /// Debian's libswscale; its pixel format numbers match AVPixelFormat up to YUVJ444P.
    /// </summary>
    internal static unsafe class swscale
    {
        [DllImport("swscale")] internal static extern int sws_isSupportedInput(global::AVPixelFormat pix_fmt);
        [DllImport("swscale")] internal static extern int sws_isSupportedOutput(global::AVPixelFormat pix_fmt);
        [DllImport("swscale")] internal static extern SwsContext* sws_getContext(int srcW, int srcH, global::AVPixelFormat srcFormat, int dstW, int dstH, global::AVPixelFormat dstFormat, int flags, void* srcFilter, void* dstFilter, double* param);
        [DllImport("swscale")] internal static extern void sws_freeContext(SwsContext* swsContext);
        /// <summary>
        /// srcSlice and dst hold one pointer per plane with matching strides; the result is the
        /// height of the output written.
        /// </summary>
        [DllImport("swscale")] internal static extern int sws_scale(SwsContext* c, byte*[] srcSlice, int* srcStride, int srcSliceY, int srcSliceH, byte*[] dst, int* dstStride);
    }
}
