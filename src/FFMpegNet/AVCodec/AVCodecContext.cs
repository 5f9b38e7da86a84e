/*
 * Exposes the fields of a native codec context as properties that read and write the struct
 * directly, with audio and video subclasses. The subclasses' Wrap methods adopt an existing native
 * context only when its media type matches, and return null otherwise. Settings are made on the
 * context before Open binds it to a codec; FlushBuffers and Close then act on the opened codec,
 * and Encode is left to subclasses. Nothing here allocates or frees the native context.
 */
using System;
using FFMpegNet.AVUtil;

namespace FFMpegNet.AVCodec
{
    public unsafe abstract class AVCodecContext
    {
        /// <summary>
        /// A reference to the internal AVCodecContext in the unmanaged code
        /// </summary>
        internal global::AVCodecContext* _avCodecContext;

        /// <summary>
        /// Empty, does nothing
        /// </summary>
        public AVCodecContext()
        {
        }

        public AVUtil.AVMediaType MediaType
        {
            get { return (AVUtil.AVMediaType) _avCodecContext->codec_type; }
            set { _avCodecContext->codec_type = (global::AVMediaType) value; }
        }

        public AVCodecID CodecID
        {
            get { return (AVCodecID) _avCodecContext->codec_id; }
            set { _avCodecContext->codec_id = (global::AVCodecID) value; }
        }

        public int CodecTag
        {
            get { return _avCodecContext->codec_tag; }
        }

        public int StreamCodecTag // internal stream number
        {
            get { return _avCodecContext->stream_codec_tag; }
        }

        public int BitRate
        {
            get { return _avCodecContext->bit_rate; }
            set { _avCodecContext->bit_rate = value; }
        }

        public int BitRateTolerance
        {
            get { return _avCodecContext->bit_rate_tolerance; }
            set { _avCodecContext->bit_rate_tolerance = value; }
        }

        public int GlobalQuality
        {
            get { return _avCodecContext->global_quality; }
            set { _avCodecContext->global_quality = value; }
        }

        public int CompressionLevel
        {
            get { return _avCodecContext->compression_level; }
            set { _avCodecContext->compression_level = value; }
        }

        public CodecFlag Flags
        {
            get { return (CodecFlag) _avCodecContext->flags; }
            set { _avCodecContext->flags = (int) value; }
        }

        public CodecFlag2 Flags2
        {
            get { return (CodecFlag2) _avCodecContext->flags2; }
            set { _avCodecContext->flags2 = (int) value; }
        }

        /// <summary>
        /// The getter builds a new AVRational from the native fields, so changing its Numerator or
        /// Denominator does not change the context. Assign a whole value back through the setter
        /// instead.
        /// </summary>
        public AVUtil.AVRational TimeBase
        {
            get
            {
                return new AVUtil.AVRational(_avCodecContext->time_base.num, _avCodecContext->time_base.den);
            }
            set
            {
                _avCodecContext->time_base.num = value.Numerator;
                _avCodecContext->time_base.den = value.Denominator;
            }
        }

        public int TicksPerFrame
        {
            get { return _avCodecContext->ticks_per_frame; }
        }

        public int Delay
        {
            get { return _avCodecContext->delay; }
        }

        //allow the encoder to use mb level which bits to represent mb_decision
        public void SetMBDecision(int a)
        {
            _avCodecContext->mb_decision = a;
        }

        public int FrameNumber
        {
            get { return _avCodecContext->frame_number; }
        }

        public int BlockAlign
        {
            get { return _avCodecContext->block_align; }
        }

        public int Cutoff
        {
            get { return _avCodecContext->cutoff; }
        }


        public int StrictStdCompliance
        {
            get { return _avCodecContext->strict_std_compliance; }
            set { _avCodecContext->strict_std_compliance = value; }
        }

        /// <summary>
        /// Wraps coded_frame through the public AVFrame constructor, which throws
        /// ArgumentNullException if the codec has not set it. The wrapper does not own the frame,
        /// so Release never frees it.
        /// </summary>
        public AVFrame GetCodedFrame()
        {
            return new AVFrame(_avCodecContext->coded_frame);
        }

        /// <summary>
        /// Discards data the codec still holds internally.
        /// </summary>
        public void FlushBuffers()
        {
            Module1.avcodec_flush_buffers(_avCodecContext);
        }

        /// <summary>
        /// Opens the codec with the settings made on this context. A negative result is a library
        /// error code.
        /// </summary>
        public int Open(AVCodec codec)
        {
            // Passes no options dictionary, so only the fields already set on this context
            // configure the codec.
            return Module1.avcodec_open2(_avCodecContext, codec._avCodec, null);
        }

        /// <summary>
        /// Flushes buffers and finalizes codec
        /// </summary>
        public void Close()
        {
            Module1.avcodec_close(_avCodecContext);
        }

        /// <summary>
        /// Encodes a frame
        /// </summary>
        /// <param name="packet">A call to AVPacket.SetData may be beneficial</param>
        /// <param name="input"></param>
        /// <returns></returns>
        public abstract int Encode(AVPacket packet, AVFrame input);
    }

    public unsafe partial class AVVideoCodecContext : AVCodecContext
    {
        /// <summary>
        /// Returns null rather than throwing when the native context is not video, so a caller can
        /// try both Wrap methods on a stream's context. The pointer is adopted, not copied, and
        /// must not be null because its type field is read.
        /// </summary>
        public static AVVideoCodecContext Wrap(global::AVCodecContext* _avCodecContext)
        {
            if ((int) _avCodecContext->codec_type == (int) AVUtil.AVMediaType.VIDEO)
            {
                var vCtx = new AVVideoCodecContext();
                vCtx._avCodecContext = _avCodecContext;
                return vCtx;
            }
            return null;
        }

        public AVUtil.AVPixelFormat AVPixelFormat
        {
            get { return (AVUtil.AVPixelFormat) _avCodecContext->pix_fmt; }
            set { _avCodecContext->pix_fmt = (global::AVPixelFormat) value; }
        }

        public int Width
        {
            get { return _avCodecContext->width; }
            set { _avCodecContext->width = value; }
        }

        public int Height
        {
            get { return _avCodecContext->height; }
            set { _avCodecContext->height = value; }
        }

        public int CodedWidth
        {
            get { return _avCodecContext->coded_width; }
            set { _avCodecContext->coded_width = value; }
        }

        public int CodedHeight
        {
            get { return _avCodecContext->coded_height; }
            set { _avCodecContext->coded_height = value; }
        }

        /// <summary>
        /// Quantizer bounds for the encoder; lower values allow higher quality and larger output.
        /// </summary>
        public int QMin
        {
            get { return _avCodecContext->qmin; }
            set { _avCodecContext->qmin = value; }
        }

        public int QMax
        {
            get { return _avCodecContext->qmax; }
            set { _avCodecContext->qmax = value; }
        }

        /// <summary>
        /// Sets gop_size, the number of frames in a group of pictures. This setter and the two
        /// below have no matching getters.
        /// </summary>
        public void SetGOPSize(int gopSize)
        {
            _avCodecContext->gop_size = gopSize;
        }

        public void SetMotionEstimationMethod(int m)
        {
            _avCodecContext->me_method = m;
        }

        public void SetMaxBFrames(int b)
        {
            _avCodecContext->max_b_frames = b;
        }
    }

    public unsafe partial class AVAudioCodecContext : AVCodecContext
    {
        /// <summary>
        /// Same rule as the video Wrap: null unless the native context is audio.
        /// </summary>
        public static AVAudioCodecContext Wrap(global::AVCodecContext* _avCodecContext)
        {
            if ((int) _avCodecContext->codec_type == (int) AVUtil.AVMediaType.AUDIO)
            {
                var aCtx =
                    new AVAudioCodecContext();
                aCtx._avCodecContext = _avCodecContext;
                return aCtx;
            }
            return null;
        }

        public int SampleRate
        {
            get { return _avCodecContext->sample_rate; }
            set { _avCodecContext->sample_rate = value; }
        }

        public int Channels
        {
            get { return _avCodecContext->channels; }
            set { _avCodecContext->channels = value; }
        }

        /// <summary>
        /// Bit mask of channel positions, whose set bits should agree with Channels.
        /// </summary>
        public long ChannelLayout
        {
            get { return _avCodecContext->channel_layout; }
            set { _avCodecContext->channel_layout = value; }
        }

        public AVSampleFormat SampleFormat
        {
            get { return (AVSampleFormat) _avCodecContext->sample_fmt; }
            set { _avCodecContext->sample_fmt = (global::AVSampleFormat) value; }
        }

        /// <summary>
        /// Samples per channel in each frame, which the library sets for audio encoders when Open
        /// succeeds. Read it after Open to choose numberOfSamples for AVAudioFrame.
        /// </summary>
        public int FrameSize
        {
            get { return _avCodecContext->frame_size; }
        }
    }
}
