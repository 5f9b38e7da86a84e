using System;

namespace FFmpeg
{
    /// <summary>
    /// AVSampleFormat
    /// 
    /// Audio Sample format
    /// 
    /// @ingroup lavu_audio
    /// 
    /// implicitly cast to -> int 32bit enum value
    /// </summary>
    public struct AVSampleFormat
    {
        private Int32 m_nValue;
        /// <summary>
        /// The cast keeps the bit pattern in an unchecked context, so UInt32.MaxValue becomes -1,
        /// the value of NONE.
        /// </summary>
        public AVSampleFormat(UInt32 value) { m_nValue = (Int32)value; }
        public AVSampleFormat(Int32 value) { m_nValue = value; }
        public static implicit operator Int32(AVSampleFormat a) { return a.m_nValue; }
        public static explicit operator UInt32(AVSampleFormat a) { return (UInt32)a.m_nValue; }
        public static implicit operator AVSampleFormat(global::AVSampleFormat a) { AVSampleFormat avsampleformat; avsampleformat.m_nValue = (Int32)a; return avsampleformat; }
        public static explicit operator AVSampleFormat(UInt32 a) { AVSampleFormat avsampleformat; avsampleformat.m_nValue = (Int32)a; return avsampleformat; }
        public static implicit operator AVSampleFormat(Int32 a) { AVSampleFormat avsampleformat; avsampleformat.m_nValue = a; return avsampleformat; }
        public static implicit operator global::AVSampleFormat(AVSampleFormat a) { return (global::AVSampleFormat)a.m_nValue; }

        /// <summary>
        /// Values 0 to 4 are packed formats and 5 to 9 their planar forms in the same order, so
        /// each planar value is its packed value plus 5, e.g. S16 1 and S16P 6.
        /// </summary>
        public static AVSampleFormat NONE = (AVSampleFormat)(-1);
        public static AVSampleFormat U8 = (AVSampleFormat)0;
        public static AVSampleFormat S16 = (AVSampleFormat)1;
        public static AVSampleFormat S32 = (AVSampleFormat)2;
        public static AVSampleFormat FLT = (AVSampleFormat)3;
        public static AVSampleFormat DBL = (AVSampleFormat)4;
        public static AVSampleFormat U8P = (AVSampleFormat)5;
        public static AVSampleFormat S16P = (AVSampleFormat)6;
        public static AVSampleFormat S32P = (AVSampleFormat)7;
        public static AVSampleFormat FLTP = (AVSampleFormat)8;
        public static AVSampleFormat DBLP = (AVSampleFormat)9;

        /// <summary>
        /// Can be null, because ToString() returns null for an unrecognised format.
        /// </summary>
        public string name => ToString();
        /// <summary>
        /// The size is for one sample of one channel, so S16 and S16P both give 2.
        /// </summary>
        public int bytes_per_sample => Module1.av_get_bytes_per_sample((global::AVSampleFormat)m_nValue);
        /// <summary>
        /// Only a native result of exactly 1 counts as planar; any other result gives false.
        /// </summary>
        public bool is_planar => 1 == Module1.av_sample_fmt_is_planar((global::AVSampleFormat)m_nValue);


        /// <summary>
        /// Return the name of sample_fmt, or NULL if sample_fmt is not
        /// recognized.
        /// </summary>
        public override unsafe string ToString() { var p = Module1.av_get_sample_fmt_name((global::AVSampleFormat)m_nValue); return (p != null ? new string(p) : null); }

        /// <summary>
        /// Return the planar<->packed alternative form of the given sample format, or
        /// AV_SAMPLE_FMT_NONE on error. If the passed sample_fmt is already in the
        /// requested planar/packed format, the format returned is the same as the
        /// input.
        /// </summary>
        public AVSampleFormat get_alt_sample_fmt(bool planar) { AVSampleFormat result; int _planar = (planar ? 1 : 0); result.m_nValue = (Int32)Module1.av_get_alt_sample_fmt((global::AVSampleFormat)m_nValue, _planar); return result; }

        /// <summary>
        /// Get the packed alternative form of the given sample format.
        /// 
        /// If the passed sample_fmt is already in packed format, the format returned is
        /// the same as the input.
        /// 
        /// @return  the packed alternative form of the given sample format or
                /// AV_SAMPLE_FMT_NONE on error.
        /// </summary>
        public AVSampleFormat get_packed_sample_fmt() { AVSampleFormat result; result.m_nValue = (Int32)Module1.av_get_packed_sample_fmt((global::AVSampleFormat)m_nValue); return result; }

        /// <summary>
        /// Get the planar alternative form of the given sample format.
        /// 
        /// If the passed sample_fmt is already in planar format, the format returned is
        /// the same as the input.
        /// 
        /// @return  the planar alternative form of the given sample format or
                /// AV_SAMPLE_FMT_NONE on error.
        /// </summary>
        public AVSampleFormat get_planar_sample_fmt() { AVSampleFormat result; result.m_nValue = (Int32)Module1.av_get_planar_sample_fmt((global::AVSampleFormat)m_nValue); return result; }

        /// <summary>
        /// Return a sample format corresponding to name, or AV_SAMPLE_FMT_NONE
        /// on error.
        /// </summary>
        public unsafe static AVSampleFormat get_sample_fmt(string name)
        {
            AVSampleFormat result;
            // The unmanaged copy of the name belongs to this method; finally frees it after the
            // return value is taken and also when the native call throws.
            IntPtr psz_name = AVBase.AllocString(name); sbyte* _name = (sbyte*)psz_name;
            try
            {
                result.m_nValue = (Int32)Module1.av_get_sample_fmt(_name);

                return result;
            }
            finally { AVBase.FreeMemory((IntPtr)_name); }
        }
    }

    /// <summary>
    /// AVChannelLayout
    /// 
    /// @defgroup channel_masks Audio channel masks
    /// 
    /// Audio channel layout utility functions
    /// 
    /// @defgroup lavu_audio Audio related
    /// 
    /// @ingroup lavu_data
    /// 
    /// @{
    /// 
    /// implicitly cast to -> UInt64 64bit enum value
    /// </summary>
    public partial struct AVChannelLayout
    {
        /// <summary>
        /// A 64-bit mask with one bit per speaker; layouts are unions of these bits.
        /// </summary>
        private UInt64 m_nValue;
        /// <summary>
        /// The bits are kept as they are, so a negative Int64 sets the top bit, the LAYOUT_NATIVE
        /// bit.
        /// </summary>
        public AVChannelLayout(Int64 value) { m_nValue = (UInt64)value; }
        public AVChannelLayout(UInt64 value) { m_nValue = value; }
        public static implicit operator UInt64(AVChannelLayout a) { return a.m_nValue; }
        public static explicit operator Int64(AVChannelLayout a) { return (Int64)a.m_nValue; }
        /// <summary>
        /// Widening a negative Int32 sign-extends, so (AVChannelLayout)(-1) sets all 64 bits, not
        /// just the low 32.
        /// </summary>
        public static explicit operator AVChannelLayout(Int32 a) { AVChannelLayout avchannellayout; avchannellayout.m_nValue = (UInt64)a; return avchannellayout; }
        public static explicit operator AVChannelLayout(Int64 a) { AVChannelLayout avchannellayout; avchannellayout.m_nValue = (UInt64)a; return avchannellayout; }
        public static implicit operator AVChannelLayout(UInt64 a) { AVChannelLayout avchannellayout; avchannellayout.m_nValue = a; return avchannellayout; }

        /// <summary>
        /// The empty mask, also returned by get_channel_layout when a name is not found.
        /// </summary>
        public static AVChannelLayout UNKNOWN = (AVChannelLayout)0x0UL;
        public static AVChannelLayout FRONT_LEFT = (AVChannelLayout)0x1UL;
        public static AVChannelLayout FRONT_RIGHT = (AVChannelLayout)0x2UL;
        public static AVChannelLayout FRONT_CENTER = (AVChannelLayout)0x4UL;
        public static AVChannelLayout LOW_FREQUENCY = (AVChannelLayout)0x8UL;
        public static AVChannelLayout BACK_LEFT = (AVChannelLayout)0x10UL;
        public static AVChannelLayout BACK_RIGHT = (AVChannelLayout)0x20UL;
        public static AVChannelLayout FRONT_LEFT_OF_CENTER = (AVChannelLayout)0x40UL;
        public static AVChannelLayout FRONT_RIGHT_OF_CENTER = (AVChannelLayout)0x80UL;
        public static AVChannelLayout BACK_CENTER = (AVChannelLayout)0x100UL;
        public static AVChannelLayout SIDE_LEFT = (AVChannelLayout)0x200UL;
        public static AVChannelLayout SIDE_RIGHT = (AVChannelLayout)0x400UL;
        public static AVChannelLayout TOP_CENTER = (AVChannelLayout)0x800UL;
        public static AVChannelLayout TOP_FRONT_LEFT = (AVChannelLayout)0x1000UL;
        public static AVChannelLayout TOP_FRONT_CENTER = (AVChannelLayout)0x2000UL;
        public static AVChannelLayout TOP_FRONT_RIGHT = (AVChannelLayout)0x4000UL;
        public static AVChannelLayout TOP_BACK_LEFT = (AVChannelLayout)0x8000UL;
        public static AVChannelLayout TOP_BACK_CENTER = (AVChannelLayout)0x10000UL;
        public static AVChannelLayout TOP_BACK_RIGHT = (AVChannelLayout)0x20000UL;
        /// <summary>
        /// Bits 18 to 28 have no named channel here.
        /// </summary>
        public static AVChannelLayout STEREO_LEFT = (AVChannelLayout)0x20000000UL;
        public static AVChannelLayout STEREO_RIGHT = (AVChannelLayout)0x40000000UL;
        public static AVChannelLayout WIDE_LEFT = (AVChannelLayout)0x80000000UL;
        /// <summary>
        /// The first channel above bit 31, which is why the value needs 64 bits.
        /// </summary>
        public static AVChannelLayout WIDE_RIGHT = (AVChannelLayout)0x100000000UL;
        public static AVChannelLayout SURROUND_DIRECT_LEFT = (AVChannelLayout)0x200000000UL;
        public static AVChannelLayout SURROUND_DIRECT_RIGHT = (AVChannelLayout)0x400000000UL;
        public static AVChannelLayout LOW_FREQUENCY_2 = (AVChannelLayout)0x800000000UL;
        /// <summary>
        /// Bit 63; converting this value to Int64 gives a negative number.
        /// </summary>
        public static AVChannelLayout LAYOUT_NATIVE = (AVChannelLayout)0x8000000000000000UL;
        public static AVChannelLayout LAYOUT_MONO = FRONT_CENTER;
        /// <summary>
        /// There is no | operator on this struct: both sides convert implicitly to UInt64, are
        /// OR-ed, and the result converts back, so 0x1 | 0x2 gives 0x3.
        /// </summary>
        public static AVChannelLayout LAYOUT_STEREO = FRONT_LEFT | FRONT_RIGHT;
        public static AVChannelLayout LAYOUT_2POINT1 = LAYOUT_STEREO | LOW_FREQUENCY;
        public static AVChannelLayout LAYOUT_2_1 = LAYOUT_STEREO | BACK_CENTER;
        public static AVChannelLayout LAYOUT_SURROUND = LAYOUT_STEREO | FRONT_CENTER;
        public static AVChannelLayout LAYOUT_3POINT1 = LAYOUT_SURROUND | LOW_FREQUENCY;
        public static AVChannelLayout LAYOUT_4POINT0 = LAYOUT_SURROUND | BACK_CENTER;
        public static AVChannelLayout LAYOUT_4POINT1 = LAYOUT_4POINT0 | LOW_FREQUENCY;
        public static AVChannelLayout LAYOUT_2_2 = LAYOUT_STEREO | SIDE_LEFT | SIDE_RIGHT;
        public static AVChannelLayout LAYOUT_QUAD = LAYOUT_STEREO | BACK_LEFT | BACK_RIGHT;
        public static AVChannelLayout LAYOUT_5POINT0 = LAYOUT_SURROUND | SIDE_LEFT | SIDE_RIGHT;
        /// <summary>
        /// 0x607 plus LOW_FREQUENCY 0x8 gives 0x60F, six bits, so channels returns 6.
        /// </summary>
        public static AVChannelLayout LAYOUT_5POINT1 = LAYOUT_5POINT0 | LOW_FREQUENCY;
        public static AVChannelLayout LAYOUT_5POINT0_BACK = LAYOUT_SURROUND | BACK_LEFT | BACK_RIGHT;
        public static AVChannelLayout LAYOUT_5POINT1_BACK = LAYOUT_5POINT0_BACK | LOW_FREQUENCY;
        public static AVChannelLayout LAYOUT_6POINT0 = LAYOUT_5POINT0 | BACK_CENTER;
        public static AVChannelLayout LAYOUT_6POINT0_FRONT = LAYOUT_2_2 | FRONT_LEFT_OF_CENTER | FRONT_RIGHT_OF_CENTER;
        public static AVChannelLayout LAYOUT_HEXAGONAL = LAYOUT_5POINT0_BACK | BACK_CENTER;
        public static AVChannelLayout LAYOUT_6POINT1 = LAYOUT_5POINT1 | BACK_CENTER;
        public static AVChannelLayout LAYOUT_6POINT1_BACK = LAYOUT_5POINT1_BACK | BACK_CENTER;
        public static AVChannelLayout LAYOUT_6POINT1_FRONT = LAYOUT_6POINT0_FRONT | LOW_FREQUENCY;
        /// <summary>
        /// Keeps the side pair of 5.0 and adds the back pair, for seven channels.
        /// </summary>
        public static AVChannelLayout LAYOUT_7POINT0 = LAYOUT_5POINT0 | BACK_LEFT | BACK_RIGHT;
        public static AVChannelLayout LAYOUT_7POINT0_FRONT = LAYOUT_5POINT0 | FRONT_LEFT_OF_CENTER | FRONT_RIGHT_OF_CENTER;
        public static AVChannelLayout LAYOUT_7POINT1 = LAYOUT_5POINT1 | BACK_LEFT | BACK_RIGHT;
        public static AVChannelLayout LAYOUT_7POINT1_WIDE = LAYOUT_5POINT1 | FRONT_LEFT_OF_CENTER | FRONT_RIGHT_OF_CENTER;
        public static AVChannelLayout LAYOUT_7POINT1_WIDE_BACK = LAYOUT_5POINT1_BACK | FRONT_LEFT_OF_CENTER | FRONT_RIGHT_OF_CENTER;
        public static AVChannelLayout LAYOUT_OCTAGONAL = LAYOUT_5POINT0 | BACK_LEFT | BACK_CENTER | BACK_RIGHT;
        public static AVChannelLayout LAYOUT_STEREO_DOWNMIX = STEREO_LEFT | STEREO_RIGHT;

        /// <summary>
        /// The count of channel bits set, e.g. 2 for LAYOUT_STEREO.
        /// </summary>
        public int channels => Module1.av_get_channel_layout_nb_channels(m_nValue);


        /// <summary>
        /// Return a channel layout id that matches name, or 0 if no match is found.
        /// 
        /// name can be one or several of the following notations,
        /// separated by '+' or '|':
        /// - the name of an usual channel layout (mono, stereo, 4.0, quad, 5.0,
        ///   5.0(side), 5.1, 5.1(side), 7.1, 7.1(wide), downmix);
        /// - the name of a single channel (FL, FR, FC, LFE, BL, BR, FLC, FRC, BC,
        ///   SL, SR, TC, TFL, TFC, TFR, TBL, TBC, TBR, DL, DR);
        /// - a number of channels, in decimal, followed by 'c', yielding
        ///   the default channel layout for that number of channels (@see
        ///   av_get_default_channel_layout);
        /// - a channel layout mask, in hexadecimal starting with "0x" (see the
        ///   AV_CH_* macros).
        /// 
        /// Example: "stereo+FC" = "2c+FC" = "2c+1c" = "0x7"
        /// </summary>
        public unsafe static AVChannelLayout get_channel_layout(string name)
        {
            AVChannelLayout result;
            // A null or empty name returns UNKNOWN without a native call, which is the same 0 the
            // native lookup returns for no match, so callers cannot tell the two cases apart.
            if (!string.IsNullOrEmpty(name))
            {
                IntPtr psz_name = AVBase.AllocString(name); sbyte* _name = (sbyte*)psz_name;
                // The native mask is written straight into the struct's single UInt64 field, so
                // the struct must keep exactly that one field for this write to stay valid.
                try
                {
                    *((UInt64*)&result) = Module1.av_get_channel_layout(_name); return result;
                } finally { AVBase.FreeMemory((IntPtr)_name); }
            }
            return UNKNOWN;
        }

        /// <summary>
        /// Get the index of a channel in the channel layout.
        /// </summary>
        public int get_channel_index(AVChannelLayout channel) { return Module1.av_get_channel_layout_channel_index(m_nValue, (UInt64)channel); }

        /// <summary>
        /// Get the channel with the given index in the channel layout.
        /// </summary>
        public AVChannelLayout extract_channel(Int32 index) { AVChannelLayout result; result.m_nValue = Module1.av_channel_layout_extract_channel(m_nValue, index); return result; }

        /// <summary>
        /// An int argument selects this indexer and yields the channel bit at that position; a
        /// UInt64 or AVChannelLayout argument selects the other indexer, which yields an index.
        /// </summary>
        public AVChannelLayout this[int index] => extract_channel(index);

        /// <summary>
        /// Return the default channel layout for a given number of channels.
        /// </summary>
        public static AVChannelLayout get_default_channel_layout(Int32 nb_channels) { AVChannelLayout result; result.m_nValue = (UInt64)Module1.av_get_default_channel_layout(nb_channels); return result; }

        /// <summary>
        /// Reverse of the int indexer: for LAYOUT_5POINT1, this[this[2]] gives back 2.
        /// </summary>
        public int this[AVChannelLayout channel] => get_channel_index(channel);

        /// <summary>
        /// Get the name of a given channel, or its description if it has no name.
        /// </summary>
        public unsafe string name
        {
            // Falls back through description and then ToString(), so a value with no native name
            // still yields a string.
            get
            {
                var p = Module1.av_get_channel_name(m_nValue);
                if (p != null) return new string(p); else return description;
            }
        }

        public unsafe string description
        {
            get
            {
                var p = Module1.av_get_channel_description(m_nValue);
                if (p != null) return new string(p); else return ToString();
            }
        }
    }
}
