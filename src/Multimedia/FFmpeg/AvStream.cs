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
	 rawData = new byte[208];
	 var ptr = new IntPtr(t);
	 Marshal.Copy(ptr, rawData, 0, 208);
	 context = new AvCodecContext(t->Context);
      }

      protected override unsafe void Cleanup(bool disposing)
      {
	 // The native stream is released only when needFree is set.
	 if (needFree)
	    utilities.av_freep(Handle);
      }
   }
}
