using System;
using System.Runtime.InteropServices;

namespace Multimedia.FFmpeg
{
   public class AvStream : AvFunctionPointer<AVStream>
   {
      // Whether need to free the stream using av_freep
      private bool needFree;

      // The raw data of the stream
      private byte[] rawData;

      // The codec context
      private AvCodecContext context;

      /// <summary>
      /// Gets the <see cref="AvCodecContext"/> of the stream (
      /// only available for encoding).
      /// </summary>
      public unsafe AvCodecContext CodecContext
      {
	 get
	 {
	    // The codec context is wrapped on first use when none exists yet.
	    if (context == null && Handle->Context != null)
	       context = new AvCodecContext(Handle->Context);
	    return this.context;
	 }
      }

      public unsafe int Index
      {
	 get { return Handle->Index; }
      }

      public unsafe int Id
      {
	 get { return Handle->Id; }
      }

      public unsafe long StartTime
      {
	 get { return Handle->StartTime; }
      }

      public unsafe long Duration
      {
	 get { return Handle->Duration; }
      }

      public unsafe AvRational TimeBase
      {
	 get { return new AvRational(&Handle->TimeBase); }
      }

      internal unsafe AvStream(AVStream* t)
	 : base(t)
      {
	 // Takes a byte snapshot of the native stream when this object is built; later native changes
	 // are not reflected in it.
	 rawData = new byte[sizeof(AVStream)];
	 Marshal.Copy(new IntPtr(t), rawData, 0, rawData.Length);
	 context = new AvCodecContext(t->Context);
      }

      /// <summary>
      /// Adds a new stream to an output.
      /// </summary>
      internal unsafe AvStream(AvFormatContext context, int id)
	 : this(Module1.av_new_stream(context.op_Explicit(), id))
      { }

      protected override unsafe void Cleanup(bool disposing)
      {
	 // The native stream is released only when needFree is set.
	 if (needFree)
	    Module1.av_freep(Handle);
      }
   }
}
