/*
 * Allocates a native frame and its sample buffers for a given audio format, so callers can fill it
 * with samples and pass it on for encoding. The constructor calls Init to check the arguments,
 * create the frame and compute the buffer size. It then allocates one buffer for interleaved
 * formats, or one buffer per channel for planar ones. The frame is marked type 1 and
 * memory-managed, which makes AVFrame.Release free each plane with free and then the frame itself.
 */
using System;

namespace FFMpegNet.AVCodec
{
    public unsafe class AVAudioFrame : AVFrame
    {

        public AVAudioFrame(AVSampleFormat sampleFormat, int numberOfSamples, int channels, int sampleRate)
        {
            // If any step below throws, isOk stays false and the finally block runs the base
            // Dispose check before the exception propagates.
            bool isOk = false;
            try
            {
                int size = Init(sampleFormat, numberOfSamples, channels, sampleRate);
                // Lets AVFrame.Release free the buffers allocated below once the last reference
                // goes.
                manageMemory = true;

                if (Module1.av_sample_fmt_is_planar((global::AVSampleFormat)sampleFormat) == 0) //Not planar
                {
                    _avFrame->data[0] = Module1.malloc((uint) size);
                }
                else
                {
                    // One buffer per channel; Init allows at most 8 planes.
                    for (int i = 0; i < channels; i++)
                    {
                        _avFrame->data[i] = Module1.malloc((uint) size);
                    }
                }
                _avFrame->opaque = _avFrame;
                isOk = true;

            }
            finally
            {
                if (!isOk)
                {
                    base.Dispose(disposeManagedAndUnmanaged: true);
                }
            }
        }

        /// <summary>
        /// Returns the byte size of one buffer: samples times bytes per sample, times channels when
        /// interleaved. With a 2-byte format, 1024 samples and 2 channels, interleaved gives 1024*4
        /// = 4096 bytes in one buffer. Planar gives 1024*2 = 2048 bytes for each channel's buffer.
        /// </summary>
        private int Init(AVSampleFormat sampleFormat, int numberOfSamples, int channels, int sampleRate)
        {
            if (numberOfSamples <= 0)
            {
                throw new ArgumentOutOfRangeException("numberOfSamples must be >0");
            }
            if (channels <= 0)
            {
                throw new ArgumentOutOfRangeException("channels must be >0");
            }
            if (sampleRate <= 0)
            {
                throw new ArgumentOutOfRangeException("sampleRate must be >0");
            }
            // A frame has 8 data pointers, so planar audio can hold at most 8 channel planes.
            // Interleaved audio uses only the first pointer and has no such limit.
            if (channels > 8 && Module1.av_sample_fmt_is_planar((global::AVSampleFormat)sampleFormat) != 0)
            {
                throw new ArgumentOutOfRangeException("planar channels must be <=8 (AV_NUM_DATA_POINTERS)");
            }

            _avFrame = Module1.avcodec_alloc_frame();
            _avFrame->format = (int)sampleFormat;
            _avFrame->nb_samples = numberOfSamples;


            int bytesPerSample =
                Module1.av_get_bytes_per_sample((global::AVSampleFormat)_avFrame->format);
            int isPlanar = Module1.av_sample_fmt_is_planar((global::AVSampleFormat)_avFrame->format);

            int bytesPerPlaneSample = bytesPerSample;
            if (isPlanar == 0) //Not planar
            {
                bytesPerPlaneSample = bytesPerSample*channels; //Account for channels
            }

            int buffer_size = _avFrame->nb_samples*bytesPerPlaneSample;
            _avFrame->linesize[0] = buffer_size;

            //If using planar mode set up channels
            if (isPlanar != 0)
            {
                // Gives every channel plane the same line size.
                for (int j = 0; j < channels; j++)
                {
                    _avFrame->linesize[j] = buffer_size;
                }
            }

            _avFrame->sample_rate = sampleRate;
            _avFrame->channels = channels;

            // Type 1 selects the per-plane free path in AVFrame.Release.
            _avFrame->type = 1;

            return buffer_size;
        }

        public int NumberOfSamples
        {
            get { return _avFrame->nb_samples; }
        }

        public int SampleRate
        {
            get { return _avFrame->sample_rate; }
        }

        public int Channels
        {
            get { return _avFrame->channels; }
        }

        public AVSampleFormat SampleFormat
        {
            get { return (AVSampleFormat) _avFrame->format; }
        }
    }
}
