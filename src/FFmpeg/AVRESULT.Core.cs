using System;

namespace FFmpeg
{
    public partial struct AVRESULT
    {
        #region Properties
        /// <summary>
        /// FFmpeg's description of the code (av_strerror); for a code it does not know, its
        /// generic "Error number N occurred" text.
        /// </summary>
        public unsafe string Text
        {
            get
            {
                sbyte* buffer = stackalloc sbyte[256];
                Module1.av_strerror(m_nValue, buffer, 256);
                return new string(buffer);
            }
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Orders by the code's value; an int compares as a code.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is AVRESULT) return m_nValue.CompareTo(((AVRESULT)obj).m_nValue);
            return m_nValue.CompareTo(obj);
        }
        #endregion
    }
}
