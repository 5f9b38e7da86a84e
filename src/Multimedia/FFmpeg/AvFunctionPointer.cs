using System;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// The base of the classes that encapsulate a reference to a native struct <typeparamref name="T"/>.
   /// </summary>
   public unsafe abstract class AvFunctionPointer<T> : IDisposable where T : unmanaged
   {
      protected AvFunctionPointer()
      { }

      protected AvFunctionPointer(T* handle)
      {
	 Handle = handle;
      }

      /// <summary>
      /// Gets the native struct this instance refers to.
      /// </summary>
      protected T* Handle { get; set; }

      /// <summary>
      /// Whether the native side has been released.
      /// </summary>
      protected bool Cleaned { get; set; }

      internal T* op_Explicit()
      {
	 return Handle;
      }

      /// <summary>
      /// Releases what this instance owns; by default it owns nothing.
      /// </summary>
      protected virtual void Cleanup(bool disposing)
      {
	 Cleaned = true;
      }

      public void Dispose()
      {
	 if (!Cleaned)
	    Cleanup(true);
      }
   }
}
