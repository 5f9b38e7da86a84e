using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Encalpusates reference to encoding / decoding context (<see cref="AVFormatContext"/>).
   /// </summary>
   public class AvFormatContext : AvFunctionPointer<AVFormatContext>
   {
      // The output format instance.
      private AvOutputFormat outFormat;

      // The id given to the next added stream.
      private int streamId;

      // Whether the format has been opened.
      private bool opened;

      // Whether need to free the format context with av_free.
      private bool needExplicitFree;

      private Guid id;

      /// <summary>
      /// Opens an input file and reads its header.
      /// </summary>
      /// <param name="filename"> Path of the file. </param>
      public AvFormatContext(string filename)
      {
	 Utility.Initialize();
	 OpenInput(Utility.Protocol + ":" + filename);
      }

      /// <summary>
      /// Opens an input read from a .NET stream and reads its header.
      /// </summary>
      /// <param name="stream"> The stream, which is closed with this context. </param>
      public AvFormatContext(Stream stream)
      {
	 Utility.Initialize();
	 id = Guid.NewGuid();
	 var name = Utility.Protocol + ":" + id;
	 Utility.FormatStreamMap[name] = stream;
	 OpenInput(name);
      }

      /// <summary>
      /// Creates an output file of the given format.
      /// </summary>
      /// <param name="filename"> Path of the file. </param>
      /// <param name="format"> The output format. </param>
      public unsafe AvFormatContext(string filename, AvOutputFormat format)
      {
	 Utility.Initialize();
	 Handle = Module1.av_alloc_format_context();
	 needExplicitFree = true;
	 OutputFormat = format;
	 var name = Encoding.UTF8.GetBytes(Utility.Protocol + ":" + filename + "\0");
	 Marshal.Copy(name, 0, new IntPtr(Handle->Filename), Math.Min(name.Length, 1024));
	 Utility.Failure = null;
	 if (Module1.url_fopen(&Handle->Pb, (sbyte*)Handle->Filename, 1) < 0)
	    throw Utility.Failure ?? new IOException();
      }

      private unsafe void OpenInput(string url)
      {
	 AVFormatContext* context;
	 var name = Marshal.StringToHGlobalAnsi(url);
	 Utility.Failure = null;
	 var retval = Module1.av_open_input_file(&context, (sbyte*)name, null, 0, null);
	 Marshal.FreeHGlobal(name);
	 if (retval != 0)
	    throw Utility.Failure ?? new IOException();
	 Handle = context;
	 opened = true;
      }

      /// <summary>
      /// Gets the filename of the input source.
      /// </summary>
      public unsafe string Filename
      {
	 get { return new string((sbyte*)Handle->Filename); }
      }

      /// <summary>
      /// Gets or sets the Stream associated with this FormatContext.
      /// </summary>
      public unsafe Stream IOStream
      {
	 get
	 {
	    // Streams are keyed by filename, so contexts with the same filename share one entry. The
	    // getter throws KeyNotFoundException if nothing was set.
	    var name = new string((sbyte*)Handle->Filename);
	    return Utility.FormatStreamMap[name];
	 }
	 set
	 {
	    var name = new string((sbyte*)Handle->Filename);
	    Utility.FormatStreamMap[name] = value;
	 }
      }

      /// <summary>
      /// Gets or sets the outputer format context of this format context.
      /// </summary>
      public unsafe AvOutputFormat OutputFormat
      {
	 // The wrapper is cached along with the native pointer, so the getter returns the same object.
	 set { Handle->OutputFormat = value.op_Explicit(); outFormat = value; }
	 get
	 {
	    if (outFormat == null && Handle->OutputFormat != null)
	       outFormat = new AvOutputFormat(Handle->OutputFormat);
	    return outFormat;
	 }
      }

      /// <summary>
      /// Builds the AVStream for the streams of this format context.
      /// </summary>
      public unsafe AvStream[] GetStreams()
      {
	 // Stream info is probed first so the stream pointer slots are filled before they are read.
	 Module1.av_find_stream_info(Handle);

	 var result = new List<AvStream>(20);

	 // Reads the 20 stream slots, which matches the list capacity of 20.
	 for (int i = 0; i < 20; i++)
	 {
	    var stream = Handle->Streams[i];
	    if (stream != null)
	    {
	       // Ends as the last found stream's Id + 1, so streams added later keep numbering after
	       // it. For example, ids 0 and 1 leave 2.
	       streamId = stream->Id + 1;
	       result.Add(new AvStream(stream));
	    }
	 }

	 return result.ToArray();
      }

      public override unsafe string ToString()
      {
	 // Writes the native format dump as a side effect; the returned text is always the same.
	 Module1.dump_format(Handle, 0, (sbyte *)Handle->Filename, 1);
         return "FormatContext";
      }

      public unsafe void Close()
      {
	 if (this.Cleaned)
	    return;
	 Module1.av_close_input_file(this.op_Explicit());
	 // The context is freed, so Dispose and a second Close do not touch it again.
	 this.Cleaned = true;
      }

      public unsafe AvPacket ReadFrame(AvStream stream)
      {
	 var packet = new AvPacket();
	 // Any non-zero result returns null, so callers must treat null as the end of reading.
	 if (Module1.av_read_frame(Handle, packet.op_Explicit()) != 0)
	    return null;
	 return packet;
      }

      public unsafe AvStream AddVideoStream(CodecId codec)
      {
	 // The stream gets the current id, and the counter then moves on.
	 var s = new AvStream(this, streamId++);

	 s.CodecContext.Id = codec;
	 s.CodecContext.Type = CodecType.Video;

	 return s;
      }

      public unsafe AvStream AddAudioStream(CodecId codec)
      {
	 var s = new AvStream(this, streamId++);

	 s.CodecContext.Id = codec;
	 s.CodecContext.Type = CodecType.Audio;

	 return s;
      }

      public unsafe void WritePacket(AvPacket packet, AvStream destStream)
      {
	 packet.StreamIndex = destStream.Index;
	 if (Module1.av_write_frame(Handle, packet.op_Explicit()) < 0)
	    throw new Exception();
      }

      public unsafe void WriteHeader()
      {
	 if (Module1.av_write_header(Handle) < 0)
	    throw new Exception();
      }

      public unsafe void WriteTrailer()
      {
	 // The trailer is written before the I/O context is closed.
	 Module1.av_write_trailer(Handle);
	 Module1.url_fclose(&Handle->Pb);
      }

      public unsafe void SetParameters()
      {
	 // A null parameter block is passed, and any non-zero result throws.
	 var retval = Module1.av_set_parameters(Handle, null);
	 if (retval != 0) throw new Exception();
      }

      protected override unsafe void Cleanup(bool disposing)
      {
	 // The filename is read while Handle is still readable, and its entry removed once the close
	 // (whose callback looks the stream up by it) is done. A missing key is ignored.
	 var name = new string((sbyte*)Handle->Filename);

	 // The handle is either closed as an opened input or freed if allocated here, never both.
	 if (opened)
	    Module1.av_close_input_file(op_Explicit());
	 else if (needExplicitFree)
	    Module1.av_free(Handle);

	 Utility.FormatStreamMap.Remove(name);
	 this.Cleaned = true;
      }
   }
}
