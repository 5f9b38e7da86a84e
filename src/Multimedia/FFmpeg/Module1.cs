/*
 * Declares native entry points of an FFmpeg build (codec setup and audio/video decode and encode,
 * container reading and writing, byte I/O, picture scaling and memory), plus a packet initializer
 * and handlers that connect FFmpeg URL I/O to .NET streams. StreamOpen puts a Stream into
 * Utility.FormatStreamMap under the full URL text, or reuses the one already there. StreamRead,
 * StreamWrite and StreamSeek then find that stream by the filename held in the URLContext.
 * StreamClose closes the stream and drops its entry. A URL must therefore be opened first and
 * closed last, because the other handlers index the map directly and throw if the key is missing.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Multimedia.FFmpeg
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Every FFmpeg import uses Cdecl to match the C library's default convention. SetLastError
        /// makes the runtime capture the OS error code after each call.
        /// SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avcodec_close(AVCodecContext* avctx);
        
        
        /// <summary>
        /// frame_size_ptr is in/out. On entry it holds the size in bytes of the output sample buffer
        /// samples, and on return it holds the number of bytes decoded into it.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avcodec_decode_audio2(AVCodecContext* avctx, short* samples, int* frame_size_ptr, byte* buf, int buf_size);
        
        
        /// <summary>
        /// Binds codec to a context taken from avcodec_alloc_context or a stream, and returns a
        /// negative value on failure; pair it with avcodec_close.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avcodec_open(AVCodecContext* avctx, AVCodec* codec);
        
        
        /// <summary>
        /// Returns the number of bytes written into buf, which must be large enough for one encoded
        /// frame.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avcodec_encode_audio(AVCodecContext* avctx, byte* buf, int buf_size, short* samples);
        
        
        /// <summary>
        /// Returns null when no encoder is registered for id.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVCodec* avcodec_find_encoder(CodecId id);
        
        
        /// <summary>
        /// got_picture_ptr is set nonzero only when a complete picture was decoded into picture. A
        /// return value of zero or more is the number of input bytes consumed.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avcodec_decode_video(AVCodecContext* avctx, AVFrame* picture, int* got_picture_ptr, byte* buf, int buf_size);
        
        
        /// <summary>
        /// The context is allocated by the library, so release it with av_free after avcodec_close,
        /// not with any .NET allocator.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVCodecContext* avcodec_alloc_context();
        
        
        /// <summary>
        /// Only for memory that came from the library's allocators, such as av_malloc, av_realloc
        /// or the alloc functions here.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void av_free(void* ptr);
        
        
        /// <summary>
        /// Returns null when no decoder is registered for id.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVCodec* avcodec_find_decoder(CodecId id);
        
        
        /// <summary>
        /// Reads ahead into the input to fill in stream codec parameters, and returns a negative
        /// value on failure.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_find_stream_info(AVFormatContext* ic);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_set_parameters(AVFormatContext* s, AVFormatParameters* ap);
        
        
        /// <summary>
        /// Only writes a description to the library log. is_output is 0 for an input context and 1
        /// for an output context.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void dump_format(AVFormatContext* ic, int index, sbyte* url, int is_output);
        
        
        /// <summary>
        /// ic_ptr receives the newly allocated format context. Release it with av_close_input_file.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_open_input_file(AVFormatContext** ic_ptr, sbyte* filename, AVInputFormat* fmt, int buf_size, AVFormatParameters* ap);
        
        
        /// <summary>
        /// filename carries a protocol prefix, so a registered protocol can route this open to
        /// StreamOpen below.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int url_fopen(ByteIOContext* s, sbyte* filename, int flags);
        
        
        /// <summary>
        /// Valid only between av_write_header and av_write_trailer on the same context.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_write_frame(AVFormatContext* s, AVPacket* pkt);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void av_close_input_file(AVFormatContext* s);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int url_fclose(ByteIOContext* s);
        
        
        /// <summary>
        /// Fills pkt with the next packet and returns a negative value at end of input or on error.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_read_frame(AVFormatContext* s, AVPacket* pkt);
        
        
        /// <summary>
        /// Must come after the output streams and parameters are set, and before any
        /// av_write_frame.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_write_header(AVFormatContext* s);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVFormatContext* av_alloc_format_context();
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int av_write_trailer(AVFormatContext* s);
        
        
        /// <summary>
        /// Allocates nothing: it points the picture planes into ptr, which must hold at least
        /// avpicture_get_size bytes for the same format and size.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avpicture_fill(AVPicture* picture, byte* ptr, int pix_fmt, int width, int height);
        
        
        /// <summary>
        /// srcSliceY and srcSliceH are the first source row and the number of rows to scale. The
        /// return value is the height of the output slice.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int sws_scale(SwsContext* context, byte** src, int* srcStride, int srcSliceY, int srcSliceH, byte** dst, int* dstStride);
        
        
        /// <summary>
        /// The frame is library memory, so release it with av_free.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVFrame* avcodec_alloc_frame();
        
        
        /// <summary>
        /// The first six arguments are source width, height and pixel format, then destination
        /// width, height and pixel format. flags holds the scaling flags.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern SwsContext* sws_getContext(int srcW, int srcH, int srcFormat, int dstW, int dstH, int dstFormat, int flags, SwsFilter* srcFilter, SwsFilter* dstFilter, double* param);
        
        
        /// <summary>
        /// Bytes that one picture needs. For a 4:2:0 planar format at 640 by 480 this is 640*480 +
        /// 2*(320*240) = 460800.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int avpicture_get_size(int pix_fmt, int width, int height);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void* av_malloc(nuint size);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void* av_realloc(void* ptr, nuint size);
        
        
        /// <summary>
        /// is_opened tells the prober whether the file is already open.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVInputFormat* av_probe_input_format(AVProbeData* pd, int is_opened);
        
        
        /// <summary>
        /// whence uses the same codes as StreamSeek: 0 from start, 1 from current, 2 from end.
        /// Returns the new position.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern long url_fseek(ByteIOContext* s, long offset, int whence);
        
        
        /// <summary>
        /// Returns the number of bytes copied into buf, which can be fewer than size.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int get_buffer(ByteIOContext* s, byte* buf, int size);
        
        
        /// <summary>
        /// Returns null when no output format matches any of the given hints.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVOutputFormat* guess_format(sbyte* short_name, sbyte* filename, sbyte* mime_type);
        
        
        /// <summary>
        /// The @ lets a C# keyword act as the method name; the entry point looked up in the library
        /// is new.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void* @new(nuint size);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void delete(void* ptr);
        
        
        /// <summary>
        /// Takes the address of a pointer rather than the pointer itself.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void av_freep(void* ptr);
        
        
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern AVStream* av_new_stream(AVFormatContext* s, int id);

        /// <summary>
        /// The library keeps the pointer, so the URLProtocol memory and any callbacks it refers to
        /// must stay valid for every later open through it.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern int register_protocol(URLProtocol* protocol);
        
        
        /// <summary>
        /// Must run before any format lookup or open, or no formats or codecs are registered.
        /// </summary>
        [DllImport("ffmpeg-2007", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void av_register_all();
        
        
        /// <summary>
        /// Windows API import, so it uses StdCall rather than Cdecl.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
            public static extern void Sleep(uint milliseconds);
 
        /// <summary>
        /// Resets only the metadata fields and leaves the data pointer and size to the caller.
        /// long.MinValue is FFmpeg's "no timestamp" value, and Pos -1 means the byte position is
        /// unknown.
        /// </summary>
        internal unsafe static void InitPacket(AVPacket* pkt)
        {
            pkt->PresentationTime = long.MinValue;
            pkt->Dts = long.MinValue;
            pkt->Pos = -1L;
            pkt->Duration = 0;
            pkt->Flags = 0;
            pkt->StreamIndex = 0;
            // Stores the native function address. Destroying the packet then releases nothing, so
            // data owned by another buffer is not freed through it.
            pkt->Destruct = av_destruct_packet_nofree;
        }

        // The stand-in's destructor for packets whose data belongs to someone else.
        static readonly nint av_destruct_packet_nofree = NativeLibrary.GetExport(
            NativeLibrary.Load("ffmpeg-2007", typeof(Module1).Assembly, null), "av_destruct_packet_nofree");

        internal unsafe static Stream GetStream(sbyte* filename)
        {
            string name = new string(filename);
            string[] nameParts = name.Split(':');
            // Throws if the name has no colon, or if the text after the first colon is not a GUID,
            // before the map is checked.
            Guid guid = new Guid(nameParts[1]);
            // The lookup key is the whole name, prefix included, the same key StreamOpen stores.
            if (!Utility.FormatStreamMap.ContainsKey(name))
            {
                throw new IOException("Internal Error.");
            }
            return Utility.FormatStreamMap[name];
        }

        internal unsafe static int StreamOpen(URLContext* context, sbyte* filename, int mode)
        {
            Stream savedStream = null;
            string entry = new string(filename);
            string[] s;
            // The split is limited to two parts, so colons in the path survive: "x:C:\a.avi" gives
            // s[1] = "C:\a.avi".
            s = entry.Split(new char[] { ':' }, 2);
            // A URL the caller has already put in the map is the key of its stream. Such a stream
            // is used as is and is never reopened. Any other remainder is a file path.
            if (Utility.FormatStreamMap.ContainsKey(entry))
            {
                savedStream = Utility.FormatStreamMap[new string(filename)];
            }
            else
            {
                // Mode 0 opens an existing file read-only, mode 1 creates or truncates one for
                // writing, and mode 2 opens read/write and creates the file if it is missing.
                switch (mode)
                {
                    case 0:
                        savedStream = File.OpenRead(s[1]);
                        break;
                    case 1:
                        savedStream = File.Create(s[1]);
                        break;
                    case 2:
                        savedStream = File.Open(s[1], FileMode.OpenOrCreate);
                        break;
                }
                // Stored under the full URL, the key that the later handlers rebuild from
                // context->filename.
                Utility.FormatStreamMap[new string(filename)] = savedStream;
            }

            // is_streamed 1 tells the library it cannot seek in this input and must read it
            // strictly forward.
            context->is_streamed = savedStream.CanSeek ? 0 : 1;
            if (savedStream == null)
            {
                throw new IOException("No stream is associated with this context!");
            }
            // Zero signals a successful open to the library.
            return 0;
        }

        /// <summary>
        /// Reads through a managed array. It returns the count actually read, which is 0 at end of
        /// stream, and copies only that many bytes into the native buffer.
        /// </summary>
        internal unsafe static int StreamRead(URLContext* context, byte* buffer, int size)
        {
            int bytesRead;
            byte[] byteBuffer;
            sbyte* urlPtr = &context->filename;
            string url = new string(urlPtr);
            Stream stream = Utility.FormatStreamMap[url];
            byteBuffer = new byte[size];
            bytesRead = stream.Read(byteBuffer, 0, size);
            Marshal.Copy(byteBuffer, 0, new IntPtr(buffer), bytesRead);
            return bytesRead;
        }

        /// <summary>
        /// Copies all size bytes from the native buffer into a managed array, writes them in one
        /// call, and always reports size as written.
        /// </summary>
        internal unsafe static int StreamWrite(URLContext* context, byte* buffer, int size)
        {
            byte[] byteBuffer;
            sbyte* urlPtr = &context->filename;
            string url = new string(urlPtr);
            Stream stream = Utility.FormatStreamMap[url];
            byteBuffer = new byte[size];
            Marshal.Copy(new IntPtr(buffer), byteBuffer, 0, size);
            stream.Write(byteBuffer, 0, size);
            return size;
        }

        /// <summary>
        /// Mode 0, 1 and 2 map to SeekOrigin Begin, Current and End. Any other mode returns 0
        /// without moving. Example: offset -10 with mode 2 on a 100-byte stream returns 90.
        /// </summary>
        internal unsafe static long StreamSeek(URLContext* context, long offset, int mode)
        {
            long result;
            sbyte* urlPtr = &context->filename;
            string url = new string(urlPtr);
            Stream stream = Utility.FormatStreamMap[url];

            if (!stream.CanSeek)
            {
                // A non-seekable stream throws here rather than returning an error code to the
                // library.
                throw new InvalidOperationException();
            }

            switch (mode)
            {
                case 0:
                    result = stream.Seek(offset, SeekOrigin.Begin);
                    break;
                case 1:
                    result = stream.Seek(offset, SeekOrigin.Current);
                    break;
                case 2:
                    result = stream.Seek(offset, SeekOrigin.End);
                    break;
                default:
                    result = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Close callback. It closes the .NET stream and removes its entry from FormatStreamMap, so
        /// a later open of the same path opens the file again.
        /// </summary>
        internal unsafe static int StreamClose(URLContext* context)
        {
            // The URL is read from the context, so it must match the key that StreamOpen stored.
            sbyte* urlPtr = &context->filename;
            Utility.FormatStreamMap[new string(urlPtr)].Close();
            Utility.FormatStreamMap.Remove(new string(urlPtr));
            return 0;
        }
    }
}
