using System;
using System.Runtime.InteropServices;
using size_t = System.UInt32;
namespace FFMpegNet.AVFormat
{
    /*
     * The main class that represents an output format and has access to it's fields
     */
    public unsafe class AVOutputFormat
    {

        /// <summary>
        /// A reference to the internal AVOuputFormat in the unmanaged code
        /// </summary>
        internal global::AVOutputFormat* _avOutputFormat;

        
        /// <summary>
        /// Simple default constructor
        /// </summary>
        public AVOutputFormat()
        {
            _avOutputFormat = null;
        }

        // NOTE: Don't forget to free memory!
        /// <summary>
        /// Finds the output format defined by short Name, Extension and MimeType
        /// </summary>
        /// <param name="shortName">If non-NULL, checks if ShortName matches</param>
        /// <param name="filename">If non-NULL, checks if Filename ends with Extension</param>
        /// <param name="mimeType">If non-NULL, checks if MimeType matches</param>
        /// <returns>The guessed output format</returns>
        public static AVOutputFormat GuessFormat(string shortName, string filename, string mimeType)
        {
            // Returns null when no format matches; a non-null result only borrows the format owned
            // by the library, so nothing here frees it.
            AVOutputFormat ret = null;

            // Each string is copied into unmanaged ANSI memory and freed again below, after the
            // native call, since the library only reads them during the call.
            sbyte* _shortName = (sbyte*)Marshal.StringToHGlobalAnsi(shortName).ToPointer();
            sbyte* _filename = (sbyte*)Marshal.StringToHGlobalAnsi(filename).ToPointer();
            sbyte* _mimeType = (sbyte*)Marshal.StringToHGlobalAnsi(mimeType).ToPointer();

            global::AVOutputFormat* outFormat = Module1.av_guess_format(_shortName, _filename, _mimeType);
            if (outFormat != null)
            {
                ret = new AVOutputFormat();
                ret._avOutputFormat = outFormat;
            }


            // Freeing runs only when av_guess_format returns normally; an exception before this
            // point would leave the three buffers allocated.
            Marshal.FreeHGlobal((IntPtr)_shortName);
            Marshal.FreeHGlobal((IntPtr)_filename);
            Marshal.FreeHGlobal((IntPtr)_mimeType);


            return ret;
        }

        /// <summary>
        /// Wraps the pointer as given, including null; no copy is made and ownership stays with the
        /// caller.
        /// </summary>
        public static AVOutputFormat Wrap(global::AVOutputFormat* _avOutputFormat)
        {
            var avOutputFormat = new AVOutputFormat();
            avOutputFormat._avOutputFormat = _avOutputFormat;
            return avOutputFormat;
        }


        /// <summary>
        /// The wrapped pointer is null, so any property read on the result dereferences null.
        /// </summary>
        public static AVOutputFormat Empty()
        {
            return new AVOutputFormat();
        }



        public AVCodec.AVCodecID VideoCodecID
        {
            get { return (AVCodec.AVCodecID)(_avOutputFormat->video_codec); }
        }

        public AVCodec.AVCodecID AudioCodecID
        {
            get { return (AVCodec.AVCodecID)(_avOutputFormat->audio_codec); }
        }

        public AVFMT Flags
        {
            get { return (AVFMT)(_avOutputFormat->flags); }
        }

        /// <summary>
        /// If format is NULL, return the first output format, otherwise return the next after the specified format
        /// </summary>
        /// <param name="format">Could be nul</param>
        /// <returns>null after the last format</returns>
        public static AVOutputFormat Next(AVOutputFormat format)
        {
            if (format == null)
            {
                var ret = new AVOutputFormat();
                ret._avOutputFormat = Module1.av_oformat_next(null);
                return ret;
            }
            var nextFormat = Module1.av_oformat_next(format._avOutputFormat);
            if (nextFormat == null) return null;
            var retNext = new AVOutputFormat();
            retNext._avOutputFormat = nextFormat;
            return retNext;
        }

        public string LongName
        {
            // These string getters assume the native field is non-null; a format with no mime type
            // or extensions would dereference null here.
            get { return new String((sbyte*)_avOutputFormat->long_name); }
        }

        public string Name
        {
            get { return new String((sbyte*)_avOutputFormat->name); }
        }
        
        public string MimeType
        {
            get { return new String((sbyte*)_avOutputFormat->mime_type); }
        }

        public string Extensions
        {
            get { return new String((sbyte*)_avOutputFormat->extensions); }
        }


        
        public AVCodec.AVCodecID GetCodecID(int index)
        {
            // Index into the format's codec tag table; no bounds check is made here.
            return (AVCodec.AVCodecID)Module1.av_codec_get_id(_avOutputFormat->codec_tag, (size_t) index);
        }

        public AVCodec.AVCodecID[] RecommendedCodecs
        {
            get
            {
                // rtnLength counts the entries read so far, including the first AV_CODEC_ID_NONE
                // entry, so the array below keeps that terminator as its last element. Example:
                // two codecs then NONE gives a length of 3. If no NONE turns up, the count stops
                // at 1024.
                int rtnLength = 0;
                int count = 0;
                //Currently we stop counting if we reach 1024 or if codec id is AV_CODEC_ID_NONE
                do
                {
                    rtnLength++;
                    if (Module1.av_codec_get_id(_avOutputFormat->codec_tag, (size_t) count) == 0)
                    {
                        break;
                    }
                } while (++count < 1024);

                // Fill up array
                var rtn = new AVCodec.AVCodecID[rtnLength];
                for (int i = 0; i < rtnLength; i++)
                {
                    // The table is read a second time rather than caching the values from the
                    // counting pass.
                    rtn[i] = (AVCodec.AVCodecID)Module1.av_codec_get_id(_avOutputFormat->codec_tag, (size_t) i);
                }
                return rtn;
            }
        }
    }
}
