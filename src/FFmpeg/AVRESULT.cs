/*
 * Wraps a signed integer status code as a value type, where zero or any positive value counts as
 * success and any negative value counts as failure. Constructors and conversion operators carry
 * ints and unsigned ints in and out, so a native return value can be stored straight into it and
 * read back as an int. A long table of static properties gives named negative codes, and each read
 * builds a new copy. Its only state is one int, so two results are alike exactly when their values
 * are equal, whatever name produced them.
 */
using System;

namespace FFmpeg
{
    public partial struct AVRESULT : ICloneable, IComparable
    {
        #region Constructor
        /// <summary>
        /// The unsigned value is reinterpreted as an int, so values above Int32.MaxValue turn
        /// negative and count as failures. For example, 0xFFFFFFFF becomes -1, the same value as
        /// EPERM. This holds in the default unchecked context; a build with checked arithmetic
        /// would throw on such values instead.
        /// </summary>
        public AVRESULT(UInt32 error) { m_nValue = (int)error; }

        /// <summary>
        /// Keeps the int exactly as given, so positive results such as byte counts or stream
        /// indexes stay readable through Value.
        /// </summary>
        public AVRESULT(int error) { m_nValue = error; }
        #endregion

        #region Properties
        /// <summary>
        /// Gives the raw code. This is the only way to tell apart two failures, since Succeeded and
        /// Failed look only at the sign.
        /// </summary>
        public int Value { get { return m_nValue; } }

        /// <summary>
        /// Zero and every positive value succeed. A default-constructed AVRESULT holds 0, so it
        /// reads as OK and as success until a real code is stored.
        /// </summary>
        public bool Succeeded { get { return m_nValue >= 0; } }
        public bool Failed { get { return m_nValue < 0; } }
        #endregion

        #region Casting Operators
        /// <summary>
        /// The conversion is explicit, so a plain if(result) does not compile. Callers write
        /// (bool)result or use Succeeded, and either one gives true for any value of 0 or above.
        /// </summary>
        public static explicit operator bool(AVRESULT a) { return a.m_nValue >= 0; }
        /// <summary>
        /// The conversion is implicit, so an AVRESULT can be passed wherever an int is expected.
        /// For example, it can be returned from a method typed int or compared against 0 without
        /// any cast.
        /// </summary>
        public static implicit operator int(AVRESULT a) { return a.m_nValue; }
        /// <summary>
        /// Reverses the unsigned constructor bit for bit. For example, -1 comes back out as
        /// 0xFFFFFFFF, so a round trip through UInt32 keeps the value.
        /// </summary>
        public static explicit operator UInt32(AVRESULT a) { return (UInt32)a.m_nValue; }
        /// <summary>
        /// Made explicit so that large unsigned values, which become negative failure codes, are
        /// never converted without the caller asking for it.
        /// </summary>
        public static explicit operator AVRESULT(UInt32 a) { return new AVRESULT { m_nValue = (int)a }; }
        /// <summary>
        /// Because this is implicit, the int returned by a native call can be assigned straight to
        /// an AVRESULT variable.
        /// </summary>
        public static implicit operator AVRESULT(int a) { return new AVRESULT { m_nValue = a }; }
        #endregion

        #region Operators
        /// <summary>
        /// Returns true on failure, which is the mirror of the bool cast. This lets if(!result)
        /// catch any negative code without writing a cast.
        /// </summary>
        public static bool operator !(AVRESULT a) { return !(a.m_nValue >= 0); }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Formats through the Text property rather than the number, so a log line shows whatever
        /// Text returns for this code and not the raw integer.
        /// </summary>
        public override string ToString() { return Text; }
        #endregion

        #region AVRESULT Codes
        /// <summary>
        /// Every code property builds and returns a fresh struct on each read. No shared instance
        /// exists, so nothing a caller does to a returned value affects later reads.
        /// </summary>
        public static AVRESULT OK { get { AVRESULT rt; rt.m_nValue = (0); return rt; } }
        /// <summary>
        /// The small codes below are negated values that skip some numbers, such as -15 and -26.
        /// EINVAL, ERANGE and EILSEQ are listed out of numeric order, so this table should not be
        /// used as a lookup by position.
        /// </summary>
        public static AVRESULT EPERM { get { AVRESULT rt; rt.m_nValue = (-1); return rt; } }
        public static AVRESULT ENOENT { get { AVRESULT rt; rt.m_nValue = (-2); return rt; } }
        public static AVRESULT ESRCH { get { AVRESULT rt; rt.m_nValue = (-3); return rt; } }
        public static AVRESULT EINTR { get { AVRESULT rt; rt.m_nValue = (-4); return rt; } }
        public static AVRESULT EIO { get { AVRESULT rt; rt.m_nValue = (-5); return rt; } }
        public static AVRESULT ENXIO { get { AVRESULT rt; rt.m_nValue = (-6); return rt; } }
        public static AVRESULT E2BIG { get { AVRESULT rt; rt.m_nValue = (-7); return rt; } }
        public static AVRESULT ENOEXEC { get { AVRESULT rt; rt.m_nValue = (-8); return rt; } }
        public static AVRESULT EBADF { get { AVRESULT rt; rt.m_nValue = (-9); return rt; } }
        public static AVRESULT ECHILD { get { AVRESULT rt; rt.m_nValue = (-10); return rt; } }
        public static AVRESULT EAGAIN { get { AVRESULT rt; rt.m_nValue = (-11); return rt; } }
        public static AVRESULT ENOMEM { get { AVRESULT rt; rt.m_nValue = (-12); return rt; } }
        public static AVRESULT EACCES { get { AVRESULT rt; rt.m_nValue = (-13); return rt; } }
        public static AVRESULT EFAULT { get { AVRESULT rt; rt.m_nValue = (-14); return rt; } }
        public static AVRESULT EBUSY { get { AVRESULT rt; rt.m_nValue = (-16); return rt; } }
        public static AVRESULT EEXIST { get { AVRESULT rt; rt.m_nValue = (-17); return rt; } }
        public static AVRESULT EXDEV { get { AVRESULT rt; rt.m_nValue = (-18); return rt; } }
        public static AVRESULT ENODEV { get { AVRESULT rt; rt.m_nValue = (-19); return rt; } }
        public static AVRESULT ENOTDIR { get { AVRESULT rt; rt.m_nValue = (-20); return rt; } }
        public static AVRESULT EISDIR { get { AVRESULT rt; rt.m_nValue = (-21); return rt; } }
        public static AVRESULT ENFILE { get { AVRESULT rt; rt.m_nValue = (-23); return rt; } }
        public static AVRESULT EMFILE { get { AVRESULT rt; rt.m_nValue = (-24); return rt; } }
        public static AVRESULT ENOTTY { get { AVRESULT rt; rt.m_nValue = (-25); return rt; } }
        public static AVRESULT EFBIG { get { AVRESULT rt; rt.m_nValue = (-27); return rt; } }
        public static AVRESULT ENOSPC { get { AVRESULT rt; rt.m_nValue = (-28); return rt; } }
        public static AVRESULT ESPIPE { get { AVRESULT rt; rt.m_nValue = (-29); return rt; } }
        public static AVRESULT EROFS { get { AVRESULT rt; rt.m_nValue = (-30); return rt; } }
        public static AVRESULT EMLINK { get { AVRESULT rt; rt.m_nValue = (-31); return rt; } }
        public static AVRESULT EPIPE { get { AVRESULT rt; rt.m_nValue = (-32); return rt; } }
        public static AVRESULT EDOM { get { AVRESULT rt; rt.m_nValue = (-33); return rt; } }
        public static AVRESULT EDEADLK { get { AVRESULT rt; rt.m_nValue = (-36); return rt; } }
        public static AVRESULT ENAMETOOLONG { get { AVRESULT rt; rt.m_nValue = (-38); return rt; } }
        public static AVRESULT ENOLCK { get { AVRESULT rt; rt.m_nValue = (-39); return rt; } }
        public static AVRESULT ENOSYS { get { AVRESULT rt; rt.m_nValue = (-40); return rt; } }
        public static AVRESULT ENOTEMPTY { get { AVRESULT rt; rt.m_nValue = (-41); return rt; } }
        public static AVRESULT EINVAL { get { AVRESULT rt; rt.m_nValue = (-22); return rt; } }
        public static AVRESULT ERANGE { get { AVRESULT rt; rt.m_nValue = (-34); return rt; } }
        public static AVRESULT EILSEQ { get { AVRESULT rt; rt.m_nValue = (-42); return rt; } }
        /// <summary>
        /// STRUNCATE and the codes that follow jump to -80 and then to -100 and below, so the small
        /// codes do not form one unbroken range.
        /// </summary>
        public static AVRESULT STRUNCATE { get { AVRESULT rt; rt.m_nValue = (-80); return rt; } }
        public static AVRESULT EADDRINUSE { get { AVRESULT rt; rt.m_nValue = (-100); return rt; } }
        public static AVRESULT EADDRNOTAVAIL { get { AVRESULT rt; rt.m_nValue = (-101); return rt; } }
        public static AVRESULT EAFNOSUPPORT { get { AVRESULT rt; rt.m_nValue = (-102); return rt; } }
        public static AVRESULT EALREADY { get { AVRESULT rt; rt.m_nValue = (-103); return rt; } }
        public static AVRESULT EBADMSG { get { AVRESULT rt; rt.m_nValue = (-104); return rt; } }
        public static AVRESULT ECANCELED { get { AVRESULT rt; rt.m_nValue = (-105); return rt; } }
        public static AVRESULT ECONNABORTED { get { AVRESULT rt; rt.m_nValue = (-106); return rt; } }
        public static AVRESULT ECONNREFUSED { get { AVRESULT rt; rt.m_nValue = (-107); return rt; } }
        public static AVRESULT ECONNRESET { get { AVRESULT rt; rt.m_nValue = (-108); return rt; } }
        public static AVRESULT EDESTADDRREQ { get { AVRESULT rt; rt.m_nValue = (-109); return rt; } }
        public static AVRESULT EHOSTUNREACH { get { AVRESULT rt; rt.m_nValue = (-110); return rt; } }
        public static AVRESULT EIDRM { get { AVRESULT rt; rt.m_nValue = (-111); return rt; } }
        public static AVRESULT EINPROGRESS { get { AVRESULT rt; rt.m_nValue = (-112); return rt; } }
        public static AVRESULT EISCONN { get { AVRESULT rt; rt.m_nValue = (-113); return rt; } }
        public static AVRESULT ELOOP { get { AVRESULT rt; rt.m_nValue = (-114); return rt; } }
        public static AVRESULT EMSGSIZE { get { AVRESULT rt; rt.m_nValue = (-115); return rt; } }
        public static AVRESULT ENETDOWN { get { AVRESULT rt; rt.m_nValue = (-116); return rt; } }
        public static AVRESULT ENETRESET { get { AVRESULT rt; rt.m_nValue = (-117); return rt; } }
        public static AVRESULT ENETUNREACH { get { AVRESULT rt; rt.m_nValue = (-118); return rt; } }
        public static AVRESULT ENOBUFS { get { AVRESULT rt; rt.m_nValue = (-119); return rt; } }
        public static AVRESULT ENODATA { get { AVRESULT rt; rt.m_nValue = (-120); return rt; } }
        public static AVRESULT ENOLINK { get { AVRESULT rt; rt.m_nValue = (-121); return rt; } }
        public static AVRESULT ENOMSG { get { AVRESULT rt; rt.m_nValue = (-122); return rt; } }
        public static AVRESULT ENOPROTOOPT { get { AVRESULT rt; rt.m_nValue = (-123); return rt; } }
        public static AVRESULT ENOSR { get { AVRESULT rt; rt.m_nValue = (-124); return rt; } }
        public static AVRESULT ENOSTR { get { AVRESULT rt; rt.m_nValue = (-125); return rt; } }
        public static AVRESULT ENOTCONN { get { AVRESULT rt; rt.m_nValue = (-126); return rt; } }
        public static AVRESULT ENOTRECOVERABLE { get { AVRESULT rt; rt.m_nValue = (-127); return rt; } }
        public static AVRESULT ENOTSOCK { get { AVRESULT rt; rt.m_nValue = (-128); return rt; } }
        public static AVRESULT ENOTSUP { get { AVRESULT rt; rt.m_nValue = (-129); return rt; } }
        public static AVRESULT EOPNOTSUPP { get { AVRESULT rt; rt.m_nValue = (-130); return rt; } }
        public static AVRESULT EOTHER { get { AVRESULT rt; rt.m_nValue = (-131); return rt; } }
        public static AVRESULT EOVERFLOW { get { AVRESULT rt; rt.m_nValue = (-132); return rt; } }
        public static AVRESULT EOWNERDEAD { get { AVRESULT rt; rt.m_nValue = (-133); return rt; } }
        public static AVRESULT EPROTO { get { AVRESULT rt; rt.m_nValue = (-134); return rt; } }
        public static AVRESULT EPROTONOSUPPORT { get { AVRESULT rt; rt.m_nValue = (-135); return rt; } }
        public static AVRESULT EPROTOTYPE { get { AVRESULT rt; rt.m_nValue = (-136); return rt; } }
        public static AVRESULT ETIME { get { AVRESULT rt; rt.m_nValue = (-137); return rt; } }
        public static AVRESULT ETIMEDOUT { get { AVRESULT rt; rt.m_nValue = (-138); return rt; } }
        public static AVRESULT ETXTBSY { get { AVRESULT rt; rt.m_nValue = (-139); return rt; } }
        public static AVRESULT EWOULDBLOCK { get { AVRESULT rt; rt.m_nValue = (-140); return rt; } }
        /// <summary>
        /// Every value from here on is a large negative number, so each one reports Failed just as
        /// the small codes do. They can only be told apart through Value or by comparing against
        /// these properties.
        /// </summary>
        public static AVRESULT BSF_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1179861752); return rt; } }
        public static AVRESULT BUG { get { AVRESULT rt; rt.m_nValue = (-558323010); return rt; } }
        public static AVRESULT BUFFER_TOO_SMALL { get { AVRESULT rt; rt.m_nValue = (-1397118274); return rt; } }
        public static AVRESULT DECODER_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1128613112); return rt; } }
        public static AVRESULT DEMUXER_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1296385272); return rt; } }
        public static AVRESULT ENCODER_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1129203192); return rt; } }
        public static AVRESULT EOF { get { AVRESULT rt; rt.m_nValue = (-541478725); return rt; } }
        public static AVRESULT EXIT { get { AVRESULT rt; rt.m_nValue = (-1414092869); return rt; } }
        public static AVRESULT EXTERNAL { get { AVRESULT rt; rt.m_nValue = (-542398533); return rt; } }
        public static AVRESULT FILTER_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1279870712); return rt; } }
        public static AVRESULT INVALIDDATA { get { AVRESULT rt; rt.m_nValue = (-1094995529); return rt; } }
        public static AVRESULT MUXER_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1481985528); return rt; } }
        public static AVRESULT OPTION_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1414549496); return rt; } }
        public static AVRESULT PATCHWELCOME { get { AVRESULT rt; rt.m_nValue = (-1163346256); return rt; } }
        public static AVRESULT PROTOCOL_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1330794744); return rt; } }
        public static AVRESULT STREAM_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-1381258232); return rt; } }
        /// <summary>
        /// BUG2 and BUG hold different values, so a check against BUG alone does not match a BUG2
        /// result.
        /// </summary>
        public static AVRESULT BUG2 { get { AVRESULT rt; rt.m_nValue = (-541545794); return rt; } }
        public static AVRESULT UNKNOWN { get { AVRESULT rt; rt.m_nValue = (-1313558101); return rt; } }
        public static AVRESULT EXPERIMENTAL { get { AVRESULT rt; rt.m_nValue = (-733130664); return rt; } }
        /// <summary>
        /// INPUT_CHANGED and OUTPUT_CHANGED differ by exactly one, so code that checks for them
        /// must compare the exact value and not a range.
        /// </summary>
        public static AVRESULT INPUT_CHANGED { get { AVRESULT rt; rt.m_nValue = (-1668179713); return rt; } }
        public static AVRESULT OUTPUT_CHANGED { get { AVRESULT rt; rt.m_nValue = (-1668179714); return rt; } }
        /// <summary>
        /// The HTTP codes are negative like the rest, so a failed HTTP request shows up as Failed.
        /// Only the exact value tells which HTTP case occurred.
        /// </summary>
        public static AVRESULT HTTP_BAD_REQUEST { get { AVRESULT rt; rt.m_nValue = (-808465656); return rt; } }
        public static AVRESULT HTTP_UNAUTHORIZED { get { AVRESULT rt; rt.m_nValue = (-825242872); return rt; } }
        public static AVRESULT HTTP_FORBIDDEN { get { AVRESULT rt; rt.m_nValue = (-858797304); return rt; } }
        public static AVRESULT HTTP_NOT_FOUND { get { AVRESULT rt; rt.m_nValue = (-875574520); return rt; } }
        /// <summary>
        /// HTTP_OTHER_4XX and HTTP_SERVER_ERROR group many responses under one value each, so the
        /// exact status number is not available from this struct.
        /// </summary>
        public static AVRESULT HTTP_OTHER_4XX { get { AVRESULT rt; rt.m_nValue = (-1482175736); return rt; } }
        public static AVRESULT HTTP_SERVER_ERROR { get { AVRESULT rt; rt.m_nValue = (-1482175992); return rt; } }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns the copy boxed as an object. Because the struct holds only one int, a plain
        /// assignment produces an equal copy, and the clone never shares state with the original.
        /// </summary>
        public object Clone() { AVRESULT rt; rt.m_nValue = m_nValue; return rt; }

        #endregion

        #region Variables
        /// <summary>
        /// The only state this struct holds. Its sign decides Succeeded and Failed, and its exact
        /// value is what separates the named codes. Zero, the default, equals OK.
        /// </summary>
        private int m_nValue;
        #endregion

    }
}
