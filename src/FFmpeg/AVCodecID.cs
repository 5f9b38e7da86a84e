using System;

namespace FFmpeg
{
    /// <summary>
    /// AVCodecID
    /// 
    /// Identifies the syntax and semantics of the bitstream; ids come from
    /// AVCodecDescriptor.Find.
    /// 
    /// implicitly cast to -> int 32bit enum value
    /// </summary>
    public struct AVCodecID
    {
        private Int32 m_nValue;
        public static implicit operator Int32(AVCodecID a) { return a.m_nValue; }
        public static implicit operator AVCodecID(Int32 a) { AVCodecID avcodecid; avcodecid.m_nValue = a; return avcodecid; }
    }
}
