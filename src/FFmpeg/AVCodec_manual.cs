using System;

namespace FFmpeg
{
    #region delegates

    /// <summary>
    /// A_1 is a buffer pointer and A_2 a byte count; the returned int reports back to native code.
    /// </summary>
    public delegate int AVFifoWriteDelegate( IntPtr A_0, IntPtr A_1, int A_2 );

    public delegate void AVFifoReadDelegate( IntPtr A_0, IntPtr A_1, int A_2 );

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
