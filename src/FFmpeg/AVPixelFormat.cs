/*
 * Wraps an FFmpeg pixel format code in a value type that holds one int and converts freely between
 * the managed struct, the native global::AVPixelFormat enum and plain integers. Named static
 * fields give each FFmpeg format code, followed by aliases that reuse an earlier code. Properties
 * and methods pass the stored code to native FFmpeg routines through Module1 to look up a name,
 * plane count, codec tag, descriptor, byte-swapped counterpart or conversion loss. get_pix_fmt
 * goes the other way, turning a format name into a code through a native string it allocates and
 * then frees.
 */
using System;

namespace FFmpeg
{
    /// <summary>
    /// Holds only the int in m_nValue, so copies are cheap and a default instance holds 0, the same
    /// code as YUV420P. Any int is accepted, so a value may match none of the named fields.
    /// </summary>
    public struct AVPixelFormat
    {
        /// <summary>
        /// -1 is the code FFmpeg uses for no format; get_pix_fmt and swap_endianness can return it
        /// when the native lookup finds no match.
        /// </summary>
        public static AVPixelFormat NONE = -1;
        public static AVPixelFormat YUV420P = 0;
        public static AVPixelFormat YUYV422 = 1;
        public static AVPixelFormat RGB24 = 2;
        public static AVPixelFormat BGR24 = 3;
        public static AVPixelFormat YUV422P = 4;
        public static AVPixelFormat YUV444P = 5;
        public static AVPixelFormat YUV410P = 6;
        public static AVPixelFormat YUV411P = 7;
        public static AVPixelFormat GRAY8 = 8;
        public static AVPixelFormat MONOWHITE = 9;
        public static AVPixelFormat MONOBLACK = 10;
        public static AVPixelFormat PAL8 = 11;
        public static AVPixelFormat YUVJ420P = 12;
        public static AVPixelFormat YUVJ422P = 13;
        public static AVPixelFormat YUVJ444P = 14;
        public static AVPixelFormat UYVY422 = 15;
        public static AVPixelFormat UYYVYY411 = 16;
        public static AVPixelFormat BGR8 = 17;
        public static AVPixelFormat BGR4 = 18;
        public static AVPixelFormat BGR4_BYTE = 19;
        public static AVPixelFormat RGB8 = 20;
        public static AVPixelFormat RGB4 = 21;
        public static AVPixelFormat RGB4_BYTE = 22;
        public static AVPixelFormat NV12 = 23;
        public static AVPixelFormat NV21 = 24;

        public static AVPixelFormat ARGB = 25;
        public static AVPixelFormat RGBA = 26;
        public static AVPixelFormat ABGR = 27;
        public static AVPixelFormat BGRA = 28;

        public static AVPixelFormat GRAY16BE = 29;
        public static AVPixelFormat GRAY16LE = 30;
        public static AVPixelFormat YUV440P = 31;
        public static AVPixelFormat YUVJ440P = 32;
        public static AVPixelFormat YUVA420P = 33;
        public static AVPixelFormat RGB48BE = 34;
        public static AVPixelFormat RGB48LE = 35;

        public static AVPixelFormat RGB565BE = 36;
        public static AVPixelFormat RGB565LE = 37;
        public static AVPixelFormat RGB555BE = 38;
        public static AVPixelFormat RGB555LE = 39;

        public static AVPixelFormat BGR565BE = 40;
        public static AVPixelFormat BGR565LE = 41;
        public static AVPixelFormat BGR555BE = 42;
        public static AVPixelFormat BGR555LE = 43;

        public static AVPixelFormat VAAPI_MOCO = 44;
        public static AVPixelFormat VAAPI_IDCT = 45;
        public static AVPixelFormat VAAPI_VLD = 46;

        public static AVPixelFormat YUV420P16LE = 47;
        public static AVPixelFormat YUV420P16BE = 48;
        public static AVPixelFormat YUV422P16LE = 49;
        public static AVPixelFormat YUV422P16BE = 50;
        public static AVPixelFormat YUV444P16LE = 51;
        public static AVPixelFormat YUV444P16BE = 52;
        public static AVPixelFormat DXVA2_VLD = 53;

        public static AVPixelFormat RGB444LE = 54;
        public static AVPixelFormat RGB444BE = 55;
        public static AVPixelFormat BGR444LE = 56;
        public static AVPixelFormat BGR444BE = 57;
        public static AVPixelFormat YA8 = 58;

        /// <summary>
        /// Y400A and GRAY8A reuse the code of YA8 (58), so all three compare equal under == and
        /// give the same native results.
        /// </summary>
        public static AVPixelFormat Y400A = AVPixelFormat.YA8;
        public static AVPixelFormat GRAY8A = AVPixelFormat.YA8;
        public static AVPixelFormat BGR48BE = 59;
        public static AVPixelFormat BGR48LE = 60;

        public static AVPixelFormat YUV420P9BE = 61;
        public static AVPixelFormat YUV420P9LE = 62;
        public static AVPixelFormat YUV420P10BE = 63;
        public static AVPixelFormat YUV420P10LE = 64;
        public static AVPixelFormat YUV422P10BE = 65;
        public static AVPixelFormat YUV422P10LE = 66;
        public static AVPixelFormat YUV444P9BE = 67;
        public static AVPixelFormat YUV444P9LE = 68;
        public static AVPixelFormat YUV444P10BE = 69;
        public static AVPixelFormat YUV444P10LE = 70;
        public static AVPixelFormat YUV422P9BE = 71;
        public static AVPixelFormat YUV422P9LE = 72;

        public static AVPixelFormat GBRP = 73;
        /// <summary>
        /// GBR24P is another name for GBRP and holds 73.
        /// </summary>
        public static AVPixelFormat GBR24P = AVPixelFormat.GBRP;

        public static AVPixelFormat GBRP9BE = 74;
        public static AVPixelFormat GBRP9LE = 75;
        public static AVPixelFormat GBRP10BE = 76;
        public static AVPixelFormat GBRP10LE = 77;
        public static AVPixelFormat GBRP16BE = 78;
        public static AVPixelFormat GBRP16LE = 79;

        /// <summary>
        /// The numbering jumps from 79 to 82 here; codes 80 and 81 are assigned further down to
        /// YUVA422P and YUVA444P.
        /// </summary>
        public static AVPixelFormat YUVA420P9BE = 82;
        public static AVPixelFormat YUVA420P9LE = 83;
        public static AVPixelFormat YUVA422P9BE = 84;
        public static AVPixelFormat YUVA422P9LE = 85;
        public static AVPixelFormat YUVA444P9BE = 86;
        public static AVPixelFormat YUVA444P9LE = 87;
        public static AVPixelFormat YUVA420P10BE = 88;
        public static AVPixelFormat YUVA420P10LE = 89;
        public static AVPixelFormat YUVA422P10BE = 90;
        public static AVPixelFormat YUVA422P10LE = 91;
        public static AVPixelFormat YUVA444P10BE = 92;
        public static AVPixelFormat YUVA444P10LE = 93;
        public static AVPixelFormat YUVA420P16BE = 94;
        public static AVPixelFormat YUVA420P16LE = 95;
        public static AVPixelFormat YUVA422P16BE = 96;
        public static AVPixelFormat YUVA422P16LE = 97;
        public static AVPixelFormat YUVA444P16BE = 98;
        public static AVPixelFormat YUVA444P16LE = 99;

        public static AVPixelFormat VDPAU = 100;

        public static AVPixelFormat XYZ12LE = 101;
        public static AVPixelFormat XYZ12BE = 102;
        public static AVPixelFormat NV16 = 103;
        public static AVPixelFormat NV20LE = 104;
        public static AVPixelFormat NV20BE = 105;

        public static AVPixelFormat RGBA64BE = 106;
        public static AVPixelFormat RGBA64LE = 107;
        public static AVPixelFormat BGRA64BE = 108;
        public static AVPixelFormat BGRA64LE = 109;

        public static AVPixelFormat YVYU422 = 110;

        public static AVPixelFormat YA16BE = 111;
        public static AVPixelFormat YA16LE = 112;

        public static AVPixelFormat GBRAP = 113;
        public static AVPixelFormat GBRAP16BE = 114;
        public static AVPixelFormat GBRAP16LE = 115;

        public static AVPixelFormat QSV = 116;
        public static AVPixelFormat MMAL = 117;

        public static AVPixelFormat D3D11VA_VLD = 118;

        public static AVPixelFormat CUDA = 119;

        public static AVPixelFormat ORGB = 120;

        public static AVPixelFormat RGB0 = 121;
        public static AVPixelFormat OBGR = 122;
        public static AVPixelFormat BGR0 = 123;
        /// <summary>
        /// These two fill the gap left at 80 and 81, so no code between 0 and 192 is left without a
        /// field.
        /// </summary>
        public static AVPixelFormat YUVA444P = 81;
        public static AVPixelFormat YUVA422P = 80;
        public static AVPixelFormat YUV420P12BE = 124;
        public static AVPixelFormat YUV420P12LE = 125;
        public static AVPixelFormat YUV420P14BE = 126;
        public static AVPixelFormat YUV420P14LE = 127;
        public static AVPixelFormat YUV422P12BE = 128;
        public static AVPixelFormat YUV422P12LE = 129;
        public static AVPixelFormat YUV422P14BE = 130;
        public static AVPixelFormat YUV422P14LE = 131;
        public static AVPixelFormat YUV444P12BE = 132;
        public static AVPixelFormat YUV444P12LE = 133;
        public static AVPixelFormat YUV444P14BE = 134;
        public static AVPixelFormat YUV444P14LE = 135;
        public static AVPixelFormat GBRP12BE = 136;
        public static AVPixelFormat GBRP12LE = 137;
        public static AVPixelFormat GBRP14BE = 138;
        public static AVPixelFormat GBRP14LE = 139;
        public static AVPixelFormat YUVJ411P = 140;

        public static AVPixelFormat BAYER_BGGR8 = 141;
        public static AVPixelFormat BAYER_RGGB8 = 142;
        public static AVPixelFormat BAYER_GBRG8 = 143;
        public static AVPixelFormat BAYER_GRBG8 = 144;
        public static AVPixelFormat BAYER_BGGR16LE = 145;
        public static AVPixelFormat BAYER_BGGR16BE = 146;
        public static AVPixelFormat BAYER_RGGB16LE = 147;
        public static AVPixelFormat BAYER_RGGB16BE = 148;
        public static AVPixelFormat BAYER_GBRG16LE = 149;
        public static AVPixelFormat BAYER_GBRG16BE = 150;
        public static AVPixelFormat BAYER_GRBG16LE = 151;
        public static AVPixelFormat BAYER_GRBG16BE = 152;

        public static AVPixelFormat XVMC = 153;

        public static AVPixelFormat YUV440P10LE = 154;
        public static AVPixelFormat YUV440P10BE = 155;
        public static AVPixelFormat YUV440P12LE = 156;
        public static AVPixelFormat YUV440P12BE = 157;
        public static AVPixelFormat AYUV64LE = 158;
        public static AVPixelFormat AYUV64BE = 159;

        public static AVPixelFormat VIDEOTOOLBOX = 160;

        public static AVPixelFormat P010LE = 161;
        public static AVPixelFormat P010BE = 162;

        public static AVPixelFormat GBRAP12BE = 163;
        public static AVPixelFormat GBRAP12LE = 164;

        public static AVPixelFormat GBRAP10BE = 165;
        public static AVPixelFormat GBRAP10LE = 166;

        public static AVPixelFormat MEDIACODEC = 167;

        public static AVPixelFormat GRAY12BE = 168;
        public static AVPixelFormat GRAY12LE = 169;
        public static AVPixelFormat GRAY10BE = 170;
        public static AVPixelFormat GRAY10LE = 171;

        public static AVPixelFormat P016LE = 172;
        public static AVPixelFormat P016BE = 173;

        public static AVPixelFormat D3D11 = 174;

        public static AVPixelFormat GRAY9BE = 175;
        public static AVPixelFormat GRAY9LE = 176;

        public static AVPixelFormat GBRPF32BE = 177;
        public static AVPixelFormat GBRPF32LE = 178;
        public static AVPixelFormat GBRAPF32BE = 179;
        public static AVPixelFormat GBRAPF32LE = 180;

        public static AVPixelFormat DRM_PRIME = 181;
        public static AVPixelFormat OPENCL = 182;

        public static AVPixelFormat GRAY14BE = 183;
        public static AVPixelFormat GRAY14LE = 184;

        public static AVPixelFormat GRAYF32BE = 185;
        public static AVPixelFormat GRAYF32LE = 186;

        public static AVPixelFormat YUVA422P12BE = 187;
        public static AVPixelFormat YUVA422P12LE = 188;
        public static AVPixelFormat YUVA444P12BE = 189;
        public static AVPixelFormat YUVA444P12LE = 190;

        public static AVPixelFormat NV24 = 191;
        public static AVPixelFormat NV42 = 192;

        /// <summary>
        /// From here on every field is an alias that repeats a code declared above. Each 32-bit
        /// packed alias maps to a byte-order form: RGB32 is 28 (BGRA), RGB32_1 is 27 (ABGR), BGR32
        /// is 26 (RGBA), BGR32_1 is 25 (ARGB).
        /// </summary>
        public static AVPixelFormat RGB32 = 28;
        public static AVPixelFormat RGB32_1 = 27;
        public static AVPixelFormat BGR32 = 26;
        public static AVPixelFormat BGR32_1 = 25;
        public static AVPixelFormat ORGB32 = 123;
        public static AVPixelFormat OBGR32 = 121;

        /// <summary>
        /// Each byte-order-neutral name below is fixed to the LE member of its BE/LE pair; for
        /// example GRAY9 is 176, the same as GRAY9LE. The values are constants and do not change
        /// with the byte order of the machine running the code.
        /// </summary>
        public static AVPixelFormat GRAY9 = 176;
        public static AVPixelFormat GRAY10 = 171;
        public static AVPixelFormat GRAY12 = 169;
        public static AVPixelFormat GRAY14 = 184;

        /// <summary>
        /// GRAY16 is 30, the code of GRAY16LE, not 29 (GRAY16BE).
        /// </summary>
        public static AVPixelFormat GRAY16 = 30;
        public static AVPixelFormat YA16 = 112;
        public static AVPixelFormat RGB48 = 35;
        public static AVPixelFormat RGB565 = 37;
        public static AVPixelFormat RGB555 = 39;
        public static AVPixelFormat RGB444 = 54;
        public static AVPixelFormat RGBA64 = 107;
        public static AVPixelFormat BGR48 = 60;
        public static AVPixelFormat BGR565 = 41;
        public static AVPixelFormat BGR555 = 43;
        public static AVPixelFormat BGR444 = 56;
        public static AVPixelFormat BGRA64 = 109;

        public static AVPixelFormat YUV420P9 = 62;
        public static AVPixelFormat YUV422P9 = 72;
        public static AVPixelFormat YUV444P9 = 68;
        public static AVPixelFormat YUV420P10 = 64;
        public static AVPixelFormat YUV422P10 = 66;
        public static AVPixelFormat YUV440P10 = 154;
        public static AVPixelFormat YUV444P10 = 70;
        public static AVPixelFormat YUV420P12 = 125;
        public static AVPixelFormat YUV422P12 = 129;
        public static AVPixelFormat YUV440P12 = 156;
        public static AVPixelFormat YUV444P12 = 133;
        public static AVPixelFormat YUV420P14 = 127;
        public static AVPixelFormat YUV422P14 = 131;
        public static AVPixelFormat YUV444P14 = 135;
        public static AVPixelFormat YUV420P16 = 47;
        public static AVPixelFormat YUV422P16 = 49;
        public static AVPixelFormat YUV444P16 = 51;

        public static AVPixelFormat GBRP9 = 75;
        public static AVPixelFormat GBRP10 = 77;
        public static AVPixelFormat GBRP12 = 137;
        public static AVPixelFormat GBRP14 = 139;
        public static AVPixelFormat GBRP16 = 79;

        public static AVPixelFormat GBRAP10 = 166;
        public static AVPixelFormat GBRAP12 = 164;
        public static AVPixelFormat GBRAP16 = 115;

        /// <summary>
        /// The 16-bit Bayer aliases point at the LE variants; BGGR16 is 145, BAYER_BGGR16LE.
        /// </summary>
        public static AVPixelFormat BGGR16 = 145;
        public static AVPixelFormat RGGB16 = 147;
        public static AVPixelFormat GBRG16 = 149;
        public static AVPixelFormat GRBG16 = 151;

        public static AVPixelFormat GBRPF32 = 178;
        public static AVPixelFormat GBRAPF32 = 180;

        public static AVPixelFormat GRAYF32 = 186;

        public static AVPixelFormat YUVA420P9 = 83;
        public static AVPixelFormat YUVA422P9 = 85;
        public static AVPixelFormat YUVA444P9 = 87;
        public static AVPixelFormat YUVA420P10 = 89;
        public static AVPixelFormat YUVA422P10 = 91;
        public static AVPixelFormat YUVA444P10 = 93;
        public static AVPixelFormat YUVA422P12 = 188;
        public static AVPixelFormat YUVA444P12 = 190;
        public static AVPixelFormat YUVA420P16 = 95;
        public static AVPixelFormat YUVA422P16 = 97;
        public static AVPixelFormat YUVA444P16 = 99;

        /// <summary>
        /// XYZ12, NV20, AYUV64, P010 and P016 follow the same rule and take the LE code of each
        /// pair.
        /// </summary>
        public static AVPixelFormat XYZ12 = 101;
        public static AVPixelFormat NV20 = 104;
        public static AVPixelFormat AYUV64 = 158;
        public static AVPixelFormat P010 = 161;
        public static AVPixelFormat P016 = 172;
        #region AVBase
        /// <summary>
        /// The only instance state; every property, operator and method reads or writes this field,
        /// and equality compares nothing else.
        /// </summary>
        private int m_nValue;

        /// <summary>
        /// Internal so that only code in this assembly can build the wrapper straight from the
        /// native enum.
        /// </summary>
        internal AVPixelFormat(global::AVPixelFormat value)
        {
            m_nValue = (int)value;
        }

        /// <summary>
        /// The cast to int keeps only the low 32 bits in the default unchecked context, so
        /// 0x1_0000_0005 becomes 5.
        /// </summary>
        public AVPixelFormat(Int64 value)
        {
            m_nValue = (int)value;
        }

        /// <summary>
        /// Values above int.MaxValue wrap to negative numbers; 0xFFFFFFFF becomes -1, the code of
        /// NONE.
        /// </summary>
        public AVPixelFormat(UInt32 value)
        {
            m_nValue = (int)value;
        }

        public AVPixelFormat(Int32 value)
        {
            m_nValue = value;
        }

        /// <summary>
        /// Lowercase member names follow the native field naming used by the other members of this
        /// struct.
        /// </summary>
        public string name
        {
            get
            {
                unsafe
                {
                    // The native call returns a pointer to a name string, or null when it has no
                    // name for the code.
                    sbyte* pszName = Module1.av_get_pix_fmt_name((global::AVPixelFormat)m_nValue);
                    // For a null pointer the result falls back to ToString instead of throwing.
                    // Otherwise the sbyte* string constructor copies the native bytes into a
                    // managed string.
                    return (pszName == null) ? this.ToString() : new string(pszName);
                }
            }
        }

        /// <summary>
        /// For a code the native library has no descriptor for, av_pix_fmt_count_planes gives a
        /// negative error code rather than a count, so callers should check for values below 1.
        /// </summary>
        public int planes
        {
            get { return Module1.av_pix_fmt_count_planes((global::AVPixelFormat)m_nValue); }
        }

        /// <summary>
        /// Returns whatever tag the native lookup gives; a format with no raw-video codec tag
        /// yields 0.
        /// </summary>
        public uint codec_tag
        {
            get { return Module1.avcodec_pix_fmt_to_codec_tag((global::AVPixelFormat)m_nValue); }
        }

        /// <summary>
        /// Returns a reference, so it can be null; callers must check before using the descriptor.
        /// </summary>
        public AVPixFmtDescriptor format
        {
            get
            {
                unsafe
                {
                    global::AVPixFmtDescriptor* pDesc = Module1.av_pix_fmt_desc_get((global::AVPixelFormat)m_nValue);
                    // The native pointer is wrapped and passed on with null as the second
                    // argument. A null pointer, meaning an unknown code, becomes a null result
                    // rather than an empty descriptor.
                    return (pDesc != null) ? new AVPixFmtDescriptor(pDesc, null) : null;
                }
            }
        }

        /// <summary>
        /// Implicit because widening to int loses nothing; this lets a format be used directly as
        /// an int.
        /// </summary>
        public static implicit operator int(AVPixelFormat a)
        {
            return a.m_nValue;
        }

        /// <summary>
        /// Explicit even though the conversion cannot lose data; -1 becomes -1L.
        /// </summary>
        public static explicit operator Int64(AVPixelFormat a)
        {
            return (Int64)a.m_nValue;
        }

        /// <summary>
        /// Negative codes wrap in unchecked context, so NONE becomes 0xFFFFFFFF; converting back
        /// through the UInt32 operator gives -1 again.
        /// </summary>
        public static explicit operator UInt32(AVPixelFormat a)
        {
            return (UInt32)a.m_nValue;
        }

        /// <summary>
        /// Implicit in both directions with the native enum, so managed code can pass this struct
        /// to Module1 calls and take native results back without a cast.
        /// </summary>
        public static implicit operator AVPixelFormat(global::AVPixelFormat a)
        {
            // Assigning the only field before returning meets C#'s definite-assignment rule for a
            // struct local without calling a constructor.
            AVPixelFormat i;
            i.m_nValue = (int)a;
            return i;
        }

        /// <summary>
        /// Explicit because it truncates to 32 bits, as the Int64 constructor does.
        /// </summary>
        public static explicit operator AVPixelFormat(Int64 a)
        {
            AVPixelFormat i;
            i.m_nValue = (int)a;
            return i;
        }

        public static explicit operator AVPixelFormat(UInt32 a)
        {
            AVPixelFormat i;
            i.m_nValue = (int)a;
            return i;
        }

        /// <summary>
        /// Lets the static fields above be declared with plain integer literals such as 0 or -1.
        /// </summary>
        public static implicit operator AVPixelFormat(Int32 a)
        {
            AVPixelFormat i;
            i.m_nValue = a;
            return i;
        }

        public static implicit operator global::AVPixelFormat(AVPixelFormat a)
        {
            return (global::AVPixelFormat)a.m_nValue;
        }

        /// <summary>
        /// Compares stored codes only, so aliases match their originals: RGB32 == BGRA and GRAY16
        /// == GRAY16LE are both true.
        /// </summary>
        public static bool operator ==(AVPixelFormat a, AVPixelFormat b)
        {
            return a.m_nValue == b.m_nValue;
        }

        /// <summary>
        /// Defined as the negation of the same integer comparison, so == and != always give
        /// opposite results.
        /// </summary>
        public static bool operator !=(AVPixelFormat a, AVPixelFormat b)
        {
            return !(a.m_nValue == b.m_nValue);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Returns a new value and leaves this one unchanged. The native call maps a format to its
        /// opposite byte order, for example GRAY16BE (29) to GRAY16LE (30); FFmpeg returns NONE
        /// when the format has no counterpart.
        /// </summary>
        public AVPixelFormat swap_endianness()
        {
            AVPixelFormat i;
            i.m_nValue = (int)Module1.av_pix_fmt_swap_endianness((global::AVPixelFormat)this.m_nValue);
            return i;
        }

        /// <summary>
        /// The native loss function takes an int flag for alpha, so the bool is turned into 1 or 0
        /// first. The int result is a set of loss flags cast straight to FFLoss; 0 means the native
        /// routine reports no loss going from src_pix_fmt to dst_pix_fmt.
        /// </summary>
        public static FFLoss get_pix_fmt_loss(AVPixelFormat dst_pix_fmt, AVPixelFormat src_pix_fmt, bool has_alpha)
        {
            int iAlpha = (!has_alpha) ? 0 : 1;

            return (FFLoss)Module1.av_get_pix_fmt_loss((global::AVPixelFormat)dst_pix_fmt.m_nValue, (global::AVPixelFormat)src_pix_fmt.m_nValue, iAlpha);
        }

        public static AVPixelFormat get_pix_fmt(string name)
        {
            unsafe
            {
                AVPixelFormat i;

                // The name is lowercased before lookup, so "RGB24" and "rgb24" find the same
                // format. A null name throws from ToLower before any memory is allocated.
                IntPtr namePtr = AVBase.AllocString(name.ToLower());
                // The pointer is taken from the allocated block here, and the finally block frees
                // that same address.
                sbyte* pszName = (sbyte*)namePtr.ToPointer();

                try
                {
                    // FFmpeg returns NONE (-1) when no format has this name, so callers should
                    // compare the result against NONE.
                    i.m_nValue = (int)Module1.av_get_pix_fmt(pszName);
                    return i;
                }
                finally
                {
                    // Runs on every exit path, including an exception from the native call, so the
                    // string allocated by AVBase.AllocString is released exactly once.
                    AVBase.FreeMemory((IntPtr)pszName);
                }
            }
        }
        #endregion
    }
}
