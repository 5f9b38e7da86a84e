/*
 * Encodes a quarter second of a 440 Hz mono tone into a file whose container is guessed from the
 * path, then reads the file back to print its RIFF header fields next to the format, codec and
 * stream properties. Setup has a fixed order: register codecs, pick the format, add the stream,
 * configure and open the codec, open the file, write the header, and only then send packets.
 */
using System;
using System.IO;

namespace FFMpegNetExample
{
    using FFMpegNet.AVCodec;
    using FFMpegNet.AVFormat;
    using FFMpegNet.AVIO;

    // Writes a quarter second of a 440 Hz tone to a wav file through FFMpegNet and prints what it wrote.
    public static unsafe class Program
    {
        public static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ffmpegnet-example.wav");
            // 5 frames of 400 samples at 8000 Hz make 2000 samples, which is 0.25 s.
            const int rate = 8000, samplesPerFrame = 400, frameCount = 5;

            AVCodec.RegisterAll();
            var context = new AVFormatContext();
            var format = AVOutputFormat.GuessFormat(null, path, null);
            context.SetOutputFormat(format);
            var codec = AVCodec.FindEncoder(format.AudioCodecID);
            var stream = new AVStream(context, codec);
            var audio = (AVAudioCodecContext) stream.Codec;
            audio.SampleFormat = AVSampleFormat.S16;
            audio.SampleRate = rate;
            audio.Channels = 1;
            // The || chain stops at the first negative result, so the file is opened only if the
            // codec opened, and the header is written only if the file opened.
            if (audio.Open(codec) < 0 || context.OpenFile(path, AVIO_FLAG.WRITE) < 0 || context.WriteHeader() < 0)
            {
                Console.Error.WriteLine("cannot write " + path);
                return 1;
            }

            // One frame is reused for all five packets and released once after the loop.
            var frame = new AVAudioFrame(AVSampleFormat.S16, samplesPerFrame, 1, rate);
            for (int n = 0; n < frameCount; n++)
            {
                using (var packet = new AVPacket())
                {
                    audio.Encode(packet, frame);
                    // The packet holds the frame's samples; the tone is written into them here.
                    var samples = (short*) packet._avPacket->data;
                    for (int i = 0; i < samplesPerFrame; i++)
                        samples[i] = (short) (8000 * Math.Sin(2 * Math.PI * 440 * (n * samplesPerFrame + i) / rate));
                    context.InterleavedWriteFrame(packet);
                }
            }
            frame.Release();
            // The trailer is written while the file is still open, and CloseFile comes after it.
            context.WriteTrailer();
            context.CloseFile();

            byte[] wav = File.ReadAllBytes(path);
            Console.WriteLine("wrote {0}: {1} bytes", path, wav.Length);
            Console.WriteLine("format {0} ({1}), codec {2} ({3})", format.Name, format.LongName, codec.Name, codec.LongName);
            Console.WriteLine("stream {0}: time base {1}/{2}, duration {3} samples, {4} channel(s) at {5} Hz, block align {6}",
                stream.Index, stream.TimeBase.Numerator, stream.TimeBase.Denominator, stream.Duration,
                audio.Channels, audio.SampleRate, audio.BlockAlign);
            // Offset 40 holds the data size only when a 16-byte fmt chunk sits directly before the
            // data chunk; BitConverter reads the ints in host byte order.
            Console.WriteLine("header: {0} size {1}, {2}, data size {3}", System.Text.Encoding.ASCII.GetString(wav, 0, 4),
                BitConverter.ToInt32(wav, 4), System.Text.Encoding.ASCII.GetString(wav, 8, 4), BitConverter.ToInt32(wav, 40));
            return 0;
        }
    }
}
