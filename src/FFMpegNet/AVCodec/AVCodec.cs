/*
 * Wraps a pointer to a native codec description. The pointer comes from a lookup by encoder ID,
 * from walking the registered codec list with Next, or directly from Wrap. The wrapper never frees
 * the pointer, and its properties read the name, type, ID and capabilities straight from the
 * native struct, so they need a non-null pointer.
 */
using System;

namespace FFMpegNet.AVCodec  
{
    public unsafe class AVCodec
    {

        /// <summary>
        /// A reference to the internal AVCodec in the unmanaged code
        /// </summary>
        internal global::AVCodec* _avCodec;

        /// <summary>
        /// Empty, does nothing
        /// </summary>
        public AVCodec()
        {
            _avCodec = null;
        }

        /// <summary>
        /// Codecs must be registered, for example with RegisterAll, before the lookup can find
        /// them. A missing encoder throws ArgumentException, so a returned codec always holds a
        /// non-null pointer.
        /// </summary>
        public static AVCodec FindEncoder(AVCodecID codecID)
        {
            var constructed = new AVCodec();
            global::AVCodec* codec = Module1.avcodec_find_encoder((global::AVCodecID) codecID);
            constructed._avCodec = codec;

            if (codec == null)
            {
                throw new ArgumentException("Failed to find selected encoder");
            }
            return constructed;
        }

        /// <summary>
        /// Adopts the pointer as given, with no null check.
        /// </summary>
        public static AVCodec Wrap(global::AVCodec* _avCodec)
        {
            var av = new AVCodec();
            av._avCodec = _avCodec;
            return av;
        }



        /// <summary>
        /// Its null pointer makes it a start value for Next, which then returns the first
        /// registered codec.
        /// </summary>
        public static AVCodec Empty()
        {
            return new AVCodec();
        }

        public static void RegisterAll()
        {
            Module1.avcodec_register_all();
        }

        public static AVCodec Next(AVCodec c)
        {
            // c must not be null. A null _avCodec asks for the first codec, and at the end of the
            // list the result is null.
            global::AVCodec* next = Module1.av_codec_next(c._avCodec);
            if (next == null) return null;
            var constructed = new AVCodec();
            constructed._avCodec = next;
            return constructed;
        }


        /// <summary>
        /// Copies the native C string into a new managed string on each read.
        /// </summary>
        public string LongName
        {
            get { return new String((sbyte*) _avCodec->long_name); }
        }

        public string Name
        {
            get { return new String((sbyte*) _avCodec->name); }
        }

        public AVUtil.AVMediaType MediaType
        {
            get { return (AVUtil.AVMediaType) _avCodec->type; }
        }

        public AVCodecID CodecID
        {
            get { return (AVCodecID) _avCodec->id; }
        }

        public CodecCap Capabilities
        {
            get { return (CodecCap) _avCodec->capabilities; }
        }

        /// <summary>
        /// True when the codec has an encode function pointer set; CanDecode does the same check
        /// for decode.
        /// </summary>
        public bool CanEncode()
        {
            return _avCodec->encode != 0;
        }

        public bool CanDecode()
        {
            return _avCodec->decode != 0;
        }
    }
}
