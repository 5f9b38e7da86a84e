namespace Multimedia.FFmpeg
{
   // The native structs of libavformat/libavcodec 51 as this library reads them, laid out as the
   // stand-in's stubs/ffmpeg-2007/ffmpeg2007.h declares them. Fields are declared only as far as
   // the last one read here; a struct of which only pointers are passed has none.

   public struct AVRational
   {
      public int Numerator;
      public int Denominator;
   }

   public unsafe struct AVPicture
   {
      public byte* Data0, Data1, Data2, Data3;
      public fixed int Linesize[4];
   }

   /// <summary>
   /// Begins as <see cref="AVPicture"/> does.
   /// </summary>
   public unsafe struct AVFrame
   {
      public AVPicture Picture;
      public long PresentationTime;
   }

   public unsafe struct AVCodecContext
   {
      public int Bitrate;
      public int Channels;
      public int SampleRate;
      public int FrameSize;
      public CodecType Type;
      public CodecId Id;
      public int Width;
      public int Height;
      public int PictureFormat;
      public AVRational TimeBase;
      public AVFrame* CodedFrame;
   }

   public unsafe struct AVCodec
   {
      public sbyte* Name;
      public CodecType Type;
      public CodecId Id;
   }

   public unsafe struct AVPacket
   {
      public long PresentationTime;
      public long Dts;
      public long Pos;
      public byte* Data;
      public int Length;
      public int StreamIndex;
      public int Flags;
      public int Duration;
      public nint Destruct;
   }

   public unsafe struct AVStream
   {
      public int Index;
      public int Id;
      public AVCodecContext* Context;
      public AVRational TimeBase;
      public long StartTime;
      public long Duration;
   }

   public unsafe struct AVFormatContext
   {
      public fixed byte Filename[1024];
      public AVOutputFormat* OutputFormat;
      // MAX_STREAMS (20) slots.
      public AVStream** Streams;
      public ByteIOContext Pb;
   }

   public unsafe struct AVOutputFormat
   {
      public sbyte* Name;
      public sbyte* LongName;
      public sbyte* MimeType;
      public sbyte* Extension;
      public CodecId AudioCodec;
      public CodecId VideoCodec;
   }

   public unsafe struct URLContext
   {
      public URLProtocol* prot;
      public int flags;
      public int is_streamed;
      // The first byte of the URL, which the context holds in full.
      public sbyte filename;
   }

   public unsafe struct URLProtocol
   {
      public sbyte* Name;
      public delegate* unmanaged[Cdecl]<URLContext*, sbyte*, int, int> Open;
      public delegate* unmanaged[Cdecl]<URLContext*, byte*, int, int> Read;
      public delegate* unmanaged[Cdecl]<URLContext*, byte*, int, int> Write;
      public delegate* unmanaged[Cdecl]<URLContext*, long, int, long> Seek;
      public delegate* unmanaged[Cdecl]<URLContext*, int> Close;
      public URLProtocol* Next;
   }

   public struct ByteIOContext { }
   public struct AVInputFormat { }
   public struct AVFormatParameters { }
   public struct AVProbeData { }
   public struct SwsContext { }
   public struct SwsFilter { }
}
