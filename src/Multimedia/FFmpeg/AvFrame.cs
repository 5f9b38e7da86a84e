using System.Drawing;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Encapsulates reference to decompressed video frame (<see cref="AVFrame"/>).
   /// </summary>
   public class AvFrame : AvFunctionPointer<AVFrame>
   {
      // Whether need to free the handle.
      private bool needFree;

      // The video frame format.
      private FrameFormat format;

      // Size of the video frame.
      private Size size;

      /// <summary>
      /// Initializes a managed representation of an existing <see cref="AVFrame"/> in unmanaged memory.
      /// </summary>
      /// <param name="t"> A pointer points to an existing <see cref="AVFrame"/></param>
      internal unsafe AvFrame(AVFrame* t)
	 :base(t)
      {
	 // A wrapped frame is not owned. Format and size keep their defaults, so Width and Height read
	 // 0.
	 this.needFree = false;
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvFrame"/>.
      /// </summary>
      /// <param name="format"> The video frame format. </param>
      /// <param name="size"> Size of the video frame. </param>
      internal unsafe AvFrame(int format, Size size)
	 :base(Module1.avcodec_alloc_frame())
      {
	 // Recorded only in managed fields; nothing here allocates picture buffers of this size.
	 this.format = (FrameFormat)format;
	 this.size = size;
	 this.needFree = true;
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvFrame"/>.
      /// </summary>
      internal unsafe AvFrame(int format, int width, int height)
	 :base(Module1.avcodec_alloc_frame())
      {
	 this.format = (FrameFormat)format;
	 this.size = new Size(width, height);
	 this.needFree = true;
      }

      /// <summary>
      /// Gets the video frame format.
      /// </summary>
      public FrameFormat Format
      {
	 get { return format; }
      }

      /// <summary>
      /// Gets the size of the frame.
      /// </summary>
      public Size Size
      {
	 get { return size; }
      }

      /// <summary>
      /// Gets the width of the frame.
      /// </summary>
      public int Width
      {
	 get { return size.Width; }
      }

      /// <summary>
      /// Gets the height of the frame.
      /// </summary>
      public int Height
      {
	 get { return size.Height; }
      }

      public unsafe int PresentationTimeStamp
      {
	 // The timestamp is truncated to 32 bits.
	 get { return (int)Handle->PresentationTime; }
      }

      public unsafe AVPicture* op_Explicit()
      {
	 // This cast depends on AVFrame beginning with the same layout as AVPicture.
	 return (AVPicture*)Handle;
      }


      /// <summary>
      /// Deallocates the underlying space that the handle points to.
      /// </summary>
      protected override unsafe void Cleanup(bool disposing)
      {
	 // Only frames allocated by this class are freed.
	 if (needFree)
	    Module1.av_free(Handle);
	 this.Cleaned = true;
      }

   }
}
