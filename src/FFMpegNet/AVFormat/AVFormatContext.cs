/*
 * Allocates a native format context on construction and wraps the muxing steps on it, without ever
 * freeing the context. Callers set the output format, open the file, write the header, write
 * packets, write the trailer and close the file, following the library's muxing order. Each write
 * and I/O call returns the library's integer result, which is negative on error.
 */
using System.Runtime.InteropServices;
using AVOutputFormat = FFMpegNet.AVFormat.AVOutputFormat;

namespace FFMpegNet.AVFormat
{
    using AVPacket = FFMpegNet.AVCodec.AVPacket;

    public unsafe class AVFormatContext
    {
        /// <summary>
        /// A reference to the internal AVFormatContext in the unmanaged code
        /// </summary>
        internal global::AVFormatContext* _avFormatContext;


        public AVFormatContext()
        {
            _avFormatContext = Module1.avformat_alloc_context();
        }

        /// <summary>
        /// Lets the library buffer packets and reorder them by timestamp across streams; WriteFrame
        /// passes each packet straight through.
        /// </summary>
        public int InterleavedWriteFrame(AVPacket packet)
        {
            return Module1.av_interleaved_write_frame(_avFormatContext, packet._avPacket);
        }

        public int WriteFrame(AVPacket packet)
        {
            return Module1.av_write_frame(_avFormatContext, packet._avPacket);
        }

        public void SetOutputFormat(AVOutputFormat outputFormat)
        {
            _avFormatContext->oformat = outputFormat._avOutputFormat;
        }


        public AVOutputFormat GetOutputFormat()
        {
            var rtn = new AVOutputFormat();
            rtn._avOutputFormat = _avFormatContext->oformat;
            return rtn;
        }

        /// <summary>
        /// A negative result is a library error code.
        /// </summary>
        public int OpenFile(string filename, AVIO.AVIO_FLAG options)
        {
            // avio_open stores the new I/O context into pb through its address. The ANSI copy of
            // the name is freed right after the call, whatever it returns.
            sbyte* _filename = (sbyte*) Marshal.StringToHGlobalAnsi(filename).ToPointer();
            int ret = Module1.avio_open(&(_avFormatContext->pb), _filename, (int) options);
            Marshal.FreeHGlobal((System.IntPtr) _filename);
            return ret;
        }

        public int CloseFile()
        {
            return Module1.avio_close(_avFormatContext->pb);
        }


        public int WriteHeader()
        {
            return Module1.avformat_write_header(_avFormatContext, null);
        }

        public int WriteTrailer()
        {
            return Module1.av_write_trailer(_avFormatContext);
        }



    }
}
