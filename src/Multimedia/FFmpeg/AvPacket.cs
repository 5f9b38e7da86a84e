using System;
using System.Runtime.InteropServices;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Encapsulates reference to decoding/decoding packet context (<see cref="AVPacket"/>).
   /// </summary>
   public class AvPacket : AvFunctionPointer<AVPacket>
   {
      // Whether need to free the pointer.
      private bool needFree;

      // Whether need to free the packet data.
      private bool needFreeData;

      private byte[] data;
      private GCHandle dataHandle;

      /// <summary>
      /// Allocates an empty packet.
      /// </summary>
      public unsafe AvPacket()
	 : base((AVPacket*)Module1.@new((nuint)sizeof(AVPacket)))
      {
	 Module1.InitPacket(Handle);
	 Handle->Data = null;
	 Handle->Length = 0;
	 // The packet is allocated here, and any data av_read_frame or Encode puts in it is its own.
	 needFree = true;
	 needFreeData = true;
      }

      public unsafe byte[] Data
      {
	 get
	 {
	    // Copies Length bytes from native memory on first access and caches them. Later changes to
	    // the native buffer are not seen, and every caller shares the same array.
	    if (data == null)
	    {
	       data = new byte[Handle->Length];
	       Marshal.Copy(new IntPtr(Handle->Data), data, 0, data.Length);
	    }
	    return data;
	 }
      }

      public unsafe int StreamIndex
      {
	 get { return Handle->StreamIndex; }
	 set { Handle->StreamIndex = value; }
      }

      public unsafe bool HasDestruct
      {
	 // True when the native destruct pointer is non-zero.
	 get { return Handle->Destruct != 0; }
      }

      public unsafe IntPtr Destruct
      {
	 get
	 {
	    return new IntPtr(Handle->Destruct);
	 }
      }

      public int Length
      {
	 // Reading Length triggers the one-time copy of Data.
	 get { return Data.Length; }
      }

      public unsafe long PresentationTime
      {
	 get { return Handle->PresentationTime; }
	 set { Handle->PresentationTime = value; }
      }

      internal IntPtr DataHandle
      {
	 // GCHandle.ToIntPtr throws if dataHandle has not been allocated.
	 get { return GCHandle.ToIntPtr(dataHandle); }
      }

      /// <summary>
      /// Frees the data the packet owns, then the packet.
      /// </summary>
      protected override unsafe void Cleanup(bool disposing)
      {
	 if (needFreeData)
	    Module1.av_free(Handle->Data);
	 if (needFree)
	    Module1.delete(Handle);
	 this.Cleaned = true;
      }
   }
}
