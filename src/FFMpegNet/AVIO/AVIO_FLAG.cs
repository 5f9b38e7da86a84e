/*
 * Flags for opening I/O; READ and WRITE together give read-write access.
 */
using System;

namespace FFMpegNet.AVIO
{
    [Flags]
    public enum AVIO_FLAG
    {
        READ=1,
        WRITE=2,
        NONBLOCK=8,
        DIRECT=0x8000
    }
}
