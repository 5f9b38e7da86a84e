using System;
using System.Collections.Generic;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Encapsulates reference to an encoder or decoder (<see cref="AVCodec"/>) working on a
   /// <see cref="AvCodecContext"/>.
   /// </summary>
   public class AvCodec : AvFunctionPointer<AVCodec>
   {
      // The size in bytes of the buffer a decoder writes one packet's samples into.
      private const int MaxAudioFrameSize = 192000;

      private AvCodecContext context;

      // Whether the codec is open on the context.
      private bool opened;

      internal unsafe AvCodec(AVCodec* codec, AvCodecContext context)
	 : base(codec)
      {
	 this.context = context;
      }

      /// <summary>
      /// Finds the encoder of a codec; null when there is none.
      /// </summary>
      public static unsafe AvCodec FindEncoder(CodecId id)
      {
	 Utility.Initialize();
	 var codec = Module1.avcodec_find_encoder(id);
	 if (codec == null)
	    return null;
	 return new AvCodec(codec, new AvCodecContext());
      }

      // Sets the context's Type and Id and opens the codec on it the first time.
      private unsafe AVCodecContext* Open()
      {
	 var ctx = context.op_Explicit();
	 if (!opened)
	 {
	    context.Type = Handle->Type;
	    context.Id = Handle->Id;
	    if (Module1.avcodec_open(ctx, Handle) < 0)
	       throw new InvalidOperationException();
	    opened = true;
	 }
	 return ctx;
      }

      /// <summary>
      /// Encodes the samples into packets, one per frame of the codec (one for all samples where
      /// the codec has no frame size). Samples that do not fill a last frame are not encoded.
      /// </summary>
      public unsafe AvPacket[] Encode(AvSamples samples)
      {
	 if (samples.Format != AudioFormat.Signed16)
	    throw new ArgumentException();
	 // A context given no channels or rate (FindEncoder's own) takes the samples'.
	 if (context.Channels == 0)
	    context.Channels = samples.Channels;
	 if (context.SampleRate == 0)
	    context.SampleRate = samples.SampleRate;
	 var ctx = Open();
	 var frame = ctx->FrameSize > 1 ? ctx->FrameSize * ctx->Channels : samples.Count;
	 var packets = new List<AvPacket>();
	 fixed (short* s = samples.ShortSamples)
	 {
	    for (int i = 0; frame > 0 && i + frame <= samples.Count; i += frame)
	    {
	       var packet = new AvPacket();
	       var pkt = packet.op_Explicit();
	       pkt->Data = (byte*)Module1.av_malloc((nuint)(frame * 2));
	       pkt->Length = Module1.avcodec_encode_audio(ctx, pkt->Data, frame * 2, s + i);
	       if (pkt->Length < 0)
		  throw new InvalidOperationException();
	       packets.Add(packet);
	    }
	 }
	 return packets.ToArray();
      }

      /// <summary>
      /// Decodes the audio of a packet; false when it held no samples.
      /// </summary>
      public unsafe bool Decode(AvPacket packet, out AvSamples samples)
      {
	 var ctx = Open();
	 var pkt = packet.op_Explicit();
	 var buffer = new short[MaxAudioFrameSize / 2];
	 var result = new List<short>();
	 fixed (short* b = buffer)
	 {
	    for (int done = 0; done < pkt->Length; )
	    {
	       int size = MaxAudioFrameSize;
	       int used = Module1.avcodec_decode_audio2(ctx, b, &size, pkt->Data + done, pkt->Length - done);
	       if (used <= 0)
		  throw new InvalidOperationException();
	       done += used;
	       result.AddRange(new ArraySegment<short>(buffer, 0, size / 2));
	    }
	 }
	 samples = new AvSamples(result.ToArray(), ctx->Channels, ctx->SampleRate);
	 return result.Count > 0;
      }

      /// <summary>
      /// Decodes the picture of a packet; false when it completed none.
      /// </summary>
      public unsafe bool Decode(AvPacket packet, out AvFrame frame)
      {
	 var ctx = Open();
	 var pkt = packet.op_Explicit();
	 int got;
	 frame = new AvFrame(ctx->PictureFormat, ctx->Width, ctx->Height);
	 if (Module1.avcodec_decode_video(ctx, (AVFrame*)frame.op_Explicit(), &got, pkt->Data, pkt->Length) < 0)
	    throw new InvalidOperationException();
	 return got != 0;
      }

      protected override unsafe void Cleanup(bool disposing)
      {
	 if (opened)
	    Module1.avcodec_close(context.op_Explicit());
	 this.Cleaned = true;
      }
   }
}
