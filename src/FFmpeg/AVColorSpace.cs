/*
 * Wraps an FFmpeg color space code as an int inside a struct. The struct converts implicitly to
 * and from both int and the native global::AVColorSpace enum, so callers can pass either form. The
 * static constructor fills the named instances with the codes 0 to 14. The name property and
 * get_colorspace call the native name lookups through Module1. get_colorspace copies the managed
 * string into native memory and frees it before returning.
 */
using System;
using System.Linq;

namespace FFmpeg
{
    public struct AVColorSpace
    {
        public static AVColorSpace RGB;
        public static AVColorSpace BT709;
        public static AVColorSpace UNSPECIFIED;
        public static AVColorSpace RESERVED;
        public static AVColorSpace FCC;
        public static AVColorSpace BT470BG;
        public static AVColorSpace SMPTE170M;
        public static AVColorSpace SMPTE240M;
        public static AVColorSpace YCOCG;
        public static AVColorSpace YCGCO;
        public static AVColorSpace BT2020_NCL;
        public static AVColorSpace BT2020_CL;
        public static AVColorSpace SMPTE2085;
        public static AVColorSpace CHROMA_DERIVED_NCL;
        public static AVColorSpace CHROMA_DERIVED_CL;
        public static AVColorSpace ICTCP;

        // constructors

        static AVColorSpace()
        {
            RGB = new AVColorSpace(0);
            BT709 = new AVColorSpace(1);
            UNSPECIFIED = new AVColorSpace(2);
            RESERVED = new AVColorSpace(3);
            FCC = new AVColorSpace(4);
            BT470BG = new AVColorSpace(5);
            SMPTE170M = new AVColorSpace(6);
            SMPTE240M = new AVColorSpace(7);
            YCOCG = new AVColorSpace(8);
            // YCGCO holds 8, as YCOCG does, so the two compare equal as ints and report the same
            // name.
            YCGCO = new AVColorSpace(8);
            BT2020_NCL = new AVColorSpace(9);
            BT2020_CL = new AVColorSpace(10);
            SMPTE2085 = new AVColorSpace(11);
            CHROMA_DERIVED_NCL = new AVColorSpace(12);
            CHROMA_DERIVED_CL = new AVColorSpace(13);
            ICTCP = new AVColorSpace(14);
        }

        // internal construct 
        internal AVColorSpace(global::AVColorSpace value)
        {
            this.m_nValue = (int)value;
        }

        /// <summary>
        /// Allows direct conversion from int to AVColorSpace.
        /// </summary>
        /// <param name="value"></param>
        public AVColorSpace(int value)
        {
            // There is no range check: any int, such as 99, is kept as given, and name falls back
            // to ToString whenever the native lookup returns null.
            this.m_nValue = value;
        }

        // properties

        public unsafe string name
        {
            get
            {
                sbyte* p = Module1.av_color_space_name((global::AVColorSpace)m_nValue);
                // A null pointer from the native lookup makes the property return ToString rather
                // than building a string from null.
                return (p != null) ? new string(p) : this.ToString();
            }
        }

        // conversion operators

        public static implicit operator int(AVColorSpace a)
        {
            return a.m_nValue;
        }

        public static implicit operator AVColorSpace(global::AVColorSpace a)
        {
            AVColorSpace value;
            // Assigning the struct's single field fully initializes the local, so no constructor
            // call is needed.
            value.m_nValue = (int)a;
            return value;
        }

        /// <summary>
        /// Allows direct conversion from int to AVColorSpace.
        /// </summary>
        /// <param name="a"></param>
        public static implicit operator AVColorSpace(int a)
        {
            AVColorSpace value;
            value.m_nValue = a;
            return value;
        }

        public static implicit operator global::AVColorSpace(AVColorSpace a)
        {
            return (global::AVColorSpace)a.m_nValue;
        }

        // static methods

        public static unsafe AVColorSpace get_colorspace(string name)
        {
            global::AVColorSpace result;
           
            IntPtr ptr = AVBase.AllocString(name);
            sbyte *buffer = (sbyte*)ptr.ToPointer();
            try
            {
                // The native result is cast to the enum without any check, and the return converts
                // it to this struct through the implicit operator above.
                result = (global::AVColorSpace)Module1.av_color_space_from_name(buffer);
                return result;
            }
            finally
            {
                // Runs even if the native call throws, so the buffer from AllocString is released
                // on every path.
                AVBase.FreeMemory((IntPtr)buffer);
            }
        }

        // private members

        private int m_nValue;
    }

}
