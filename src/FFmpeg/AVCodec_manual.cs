using System;

namespace FFmpeg
{
    #region delegates

    /// <summary>
    /// buffer is a buffer pointer and size a byte count; the returned int reports back to native code.
    /// </summary>
    public delegate int AVFifoWriteDelegate( IntPtr opaque, IntPtr buffer, int size );

    public delegate void AVFifoReadDelegate( IntPtr opaque, IntPtr buffer, int size );

    public enum AVMatrixEncoding
    {
        NONE,
        DOLBY,
        DPLII,
        DPLIIX,
        DPLIIZ,
        DOLBYEX,
        DOLBYHEADPHONE,
    }

    #endregion delegates
}
