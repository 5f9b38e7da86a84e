using System;

namespace FFMpegNet.AVFormat
{
    // Some flags to describe file/container formats
    [Flags]
    public enum AVFMT
    {
        // Does this format need a filename
        NOFILE = 0x0001,

        // Needs '%d' in filenames - to provide an index number for each frame
        NEEDNUMBER = 0x0002,

        /// <summary>
        /// Bit values match the native format flags and are tested bitwise, so gaps such as 0x0004
        /// and 0x0010 are left unused.
        /// </summary>
        SHOW_IDS = 0x0008,
        RAWPICTURE = 0x0020, // Format wants AVPicture structure for raw picture data
        GLOBALHEADER = 0x0040,
        NOTIMESTAMPS = 0x0080,

        GENERIC_INDEX = 0x100, //  Use generic index building code
        TS_DISCONT = 0x200, // format supports  timestamp discontinuities
        VARIABLE_FPS = 0x0400, // format allows variable fps
        NODIMENSIONS = 0x0800, // format doesn't need any dimensions like width/height

    }
}
