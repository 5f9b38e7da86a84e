/*
 * Wraps a native stream that belongs to a format context and exposes its codec context, timing
 * fields and index. The constructor asks avformat_new_stream to add the stream to the given
 * context with the given codec. Each property then reads straight through the stored pointer on
 * every access, so it depends on that native context still being alive.
 */
using System;
using FFMpegNet.AVCodec;
using FFMpegNet.AVUtil;

namespace FFMpegNet.AVFormat
{
    public unsafe class AVStream
    {
        internal global::AVStream* _avStream;

        public AVStream(AVFormatContext formatContext,FFMpegNet.AVCodec.AVCodec codec)
        {
            _avStream = FFMpegNet.avformat.avformat_new_stream(formatContext._avFormatContext, codec._avCodec);
            
            // A null stream and a stream with no codec context both count as failure. The null
            // test comes first, so the codec test never dereferences null.
            if((_avStream==null) || (_avStream->codec == null))
            {
                throw new Exception("Failed to create stream - missing codec perhaps?");
            }
        }
        
        
        /// <summary>
        /// The stream's codec context, as an AVVideoCodecContext or an AVAudioCodecContext by its
        /// media type; null for any other type.
        /// </summary>
        public FFMpegNet.AVCodec.AVCodecContext Codec
        {
            get
            {
                // The video wrapper is tried first; if it yields null, the audio wrapper is tried,
                // and a null from both is returned as is.
                FFMpegNet.AVCodec.AVCodecContext codec = AVVideoCodecContext.Wrap(_avStream->codec);
                return codec ?? AVAudioCodecContext.Wrap(_avStream->codec);
            }
        }

        public AVFrac PTS
        {
            get
            {
                // Passes the address of the stream's pts field rather than its value.
                return new AVFrac(&(_avStream->pts));
            }
        }
            
        public FFMpegNet.AVUtil.AVRational TimeBase
        {
            get
            {
                // Numerator and denominator are copied into a new rational on every read.
                return new FFMpegNet.AVUtil.AVRational(_avStream->time_base.num, _avStream->time_base.den);
            }
        }
        
        public FFMpegNet.AVUtil.AVRational AverageFrameRate
        {
            get
            {
                return new FFMpegNet.AVUtil.AVRational(_avStream->avg_frame_rate.num, _avStream->avg_frame_rate.den);
            }
        }
        
        public FFMpegNet.AVUtil.AVRational LowestPossibleFramerateGuess
        {
            get
            {
                return new FFMpegNet.AVUtil.AVRational(_avStream->r_frame_rate.num, _avStream->r_frame_rate.den);
            }
        }
        
        public int Index
        {
            get
            {
                return _avStream->index;
            }
        }
        
        public long Duration
        {
            get
            {
                // Given in TimeBase units, as the native field holds it.
                return _avStream->duration;
            }
        }
        
}
}
