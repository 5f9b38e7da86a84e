using System;
using System.Linq;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Encapsulates reference to codec context (<see cref="AVCodecContext"/>).
   /// </summary>
   public class AvCodecContext : AvFunctionPointer<AVCodecContext>
   {
      // Whether is needed to call av_free to free the context.
      private bool needFree;

      /// <summary>
      /// Gets or sets the average bitrate in bit/s.
      /// </summary>
      public unsafe int Bitrate
      {
	 // All setters write directly into the native codec context.
	 get { return Handle->Bitrate; }
	 set { Handle->Bitrate = value; }
      }

      /// <summary>
      /// Gets or sets the number of audio channels in the stream.
      /// </summary>
      public unsafe int Channels
      {
	 get { return Handle->Channels; }
	 set { Handle->Channels = value; }
      }

      /// <summary>
      /// Gets or sets the sample rate of the stream, in Hz.
      /// </summary>
      public unsafe int SampleRate
      {
	 get { return Handle->SampleRate; }
	 set { Handle->SampleRate = value; }
      }

      /// <summary>
      /// Gets the allowed bitrate tolerance.
      /// </summary>
      public int BitrateTolerance
      {
	 // Always 0. This value is not read from the native context.
	 get { return 0; }
      }

      /// <summary>
      /// Gets the number of audio samples per channel in an audio frame.
      /// </summary>
      public unsafe int FrameSize
      {
	 get
	 {
	    return Handle->FrameSize;
	 }
      }

      /// <summary>
      /// Gets the codec flags.
      /// </summary>
      public int Flags
      {
	 // Always 0. This value is not read from the native context.
	 get { return 0; }
      }

      /// <summary>
      /// Gets the codec sub id.
      /// </summary>
      public int SubId
      {
	 // Always 0. This value is not read from the native context.
	 get { return 0; }
      }

      /// <summary>
      /// Gets the media type.
      /// </summary>
      /// <remarks>This value is determined by <see cref="AvCodec"/> when encoding / decoding 
      /// calls to one of the <see cref="AvCodec.Encode"/> or <see cref="AvCodec.Decode"/>.
      /// If something goes wrong, this value may be unspecified.</remarks> 
      public unsafe CodecType Type
      {
	 get { return Handle->Type; }
	 internal set { Handle->Type = value; }
      }

      /// <summary>
      /// Gets the motion estimation algorithm used.
      /// </summary>
      public MotionEstimation MotionEstimationMethod
      {
	 // Always Zero. This value is not read from the native context.
	 get { return MotionEstimation.Zero; }
      }

      /// <summary>
      /// Gets the id of the codec.
      /// </summary>
      /// <remarks>
      /// This value is determined by <see cref="AvCodec"/> when encoding / decoding 
      /// calls to one of the <see cref="AvCodec.Encode"/> or <see cref="AvCodec.Decode"/>.
      /// If something goes wrong, this value may be unspecified.
      /// </remarks>
      public unsafe CodecId Id
      {
	 get { return Handle->Id; }
	 internal set { Handle->Id = value; }
      }

      /// <summary>
      ///  Gets width of the image on decoding or encoding per frame.
      /// </summary>
      public unsafe int Width
      {
	 get { return Handle->Width; }
      }

      /// <summary>
      /// Gets height of the image on decoding or encoding per frame.
      /// </summary>
      public unsafe int Height
      {
	 get { return Handle->Height; }

      }

      /// <summary>
      /// Gets the pixel format.
      /// </summary>
      public unsafe int PictureFormat
      {
	 get { return Handle->PictureFormat; }
      }

      /// <summary>
      /// Gets the time base of the stream (frame rate).
      /// </summary>
      public unsafe AvRational TimeBase
      {
	 // Points into this context's own memory, so it is valid only while the context lives, and
	 // writes through it change the context.
	 get { return new AvRational(&Handle->TimeBase); }
      }

      /// <summary>
      /// Gets the frame that the codec deals currently.
      /// </summary>
      public unsafe AvFrame CodedFrame
      {
	 // Wrapped through the non-owning AvFrame constructor, so disposing it never frees the codec's
	 // frame.
	 get { return new AvFrame(Handle->CodedFrame); }
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvCodecContext"/> from a pointer to 
      /// an existing <see cref="AVCodecContext"/>.
      /// </summary>
      /// <param name="t"> A pointer that points to an existing AVCodecContext. </param>
      internal unsafe AvCodecContext(AVCodecContext* t)
	 :base(t)
      {
	 // A wrapped context belongs to its creator and is never freed here.
	 needFree = false;
      }

      /// <summary>
      /// Creates a new <see cref="AvCodecContext"/>.
      /// </summary>
      public unsafe AvCodecContext()
	 :base(Module1.avcodec_alloc_context())
      {
	 // A context allocated here is owned by this instance and freed in Cleanup.
	 needFree = true;
      }

      /// <summary>
      /// The lookup uses the current Id, so Id must be set before calling this.
      /// </summary>
      public unsafe AvCodec GetDecoder()
      {
	 return new AvCodec(Module1.avcodec_find_decoder(Handle->Id), this);
      }

      public unsafe AvCodec GetEncoder()
      {
	 return new AvCodec(Module1.avcodec_find_encoder(Handle->Id), this);
      }

      protected override unsafe void Cleanup(bool disposing)
      {
	 // Repeated cleanup is a no-op.
	 if (Cleaned)
	    return;
	 // Only contexts this instance allocated are freed.
	 if (needFree && Handle != null)
	    Module1.av_free(Handle);
	 this.Cleaned = true;
      }
   }
}
