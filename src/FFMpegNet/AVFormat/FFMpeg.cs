namespace FFMpegNet.AVFormat
{
    /**
     * A dummy class where FFMpeg constant fields and the like are stored or where more global functions are placed
     */
    public unsafe class FFMpeg
    {
        /// <summary>
        /// A fast way to get all available output formats in an array of FFMpegNet.AVFormat.AVOutputFormat
        /// </summary>
        public static AVOutputFormat[] OutputFormats
        {
            // Only formats with a non-zero default video codec are counted and filled in.
            get
            {
                global::AVOutputFormat* ptr = Module1.av_oformat_next(null);
                int count = 0;
                if (ptr != null)
                {
                    do
                    {
                        if (ptr->video_codec != 0)
                        {
                            count++;
                        }
                        ptr = Module1.av_oformat_next(ptr);
                    } while (ptr != null);
                }


                global::AVOutputFormat* format = Module1.av_oformat_next(null);
                var formats = new AVOutputFormat[count];
                for (int i = 0; i < count; )
                {
                    if (format->video_codec != 0)
                    {
                        var wrappedFormat = new AVOutputFormat();
                        wrappedFormat._avOutputFormat = format;
                        formats[i++] = wrappedFormat;
                    }
                    format = Module1.av_oformat_next(format);
                }
                return formats;

            }
        }


        /// <summary>
        /// Minimum buffer size in bytes (16384), exposed as a writable static field.
        /// </summary>
        public static int MinBufferSize = 16384;
    }
}
