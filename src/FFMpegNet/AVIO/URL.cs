/*
 * URL open modes. RDONLY is zero, so it cannot be bit-tested.
 */
using System;

namespace FFMpegNet.AVIO
{
    [Flags]
    public enum URL
    {
        RDONLY=0,
        WRONLY=1,
        RDWR=2,
    }
}
