/*
 * Prints facts read through the FFmpeg wrappers, such as the library version and licence, format
 * and layout lookups, a dictionary, a CRC, registry counts and codec descriptors. It then
 * round-trips a generated bitmap through the png encoder and decoder and drains the decoder. Each
 * section stands alone except the last, which reuses the png descriptor found earlier.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;

namespace FFmpeg.Example
{
	static class Program
	{
		static void Main()
		{
			uint version = LibAVFormat.Version;
			// The packed version keeps the major number in bits 16 and up, the minor in bits 8 to
			// 15 and the micro in bits 0 to 7, so 0x010203 prints 1.2.3.
			Console.WriteLine($"libavformat {version >> 16}.{(version >> 8) & 0xFF}.{version & 0xFF}, {LibAVFormat.License}");

			AVPixelFormat yuv = AVPixelFormat.get_pix_fmt("yuv420p");
			Console.WriteLine($"pixel format {yuv.name}: {yuv.planes} planes, codec tag 0x{yuv.codec_tag:X8}");
			Console.WriteLine($"sample format {AVSampleFormat.FLTP.name}: {AVSampleFormat.FLTP.bytes_per_sample} bytes, planar {AVSampleFormat.FLTP.is_planar}, packed {AVSampleFormat.FLTP.get_packed_sample_fmt().name}");
			AVChannelLayout stereo = AVChannelLayout.get_channel_layout("stereo");
			Console.WriteLine($"channel layout stereo: {stereo.channels} channels, {stereo[0].description} and {stereo[1].description}");
			Console.WriteLine($"colour space {AVColorSpace.BT709.name}");
			using (AVRational tb = AVRational.AVTimeBaseQ)
				Console.WriteLine($"time base {tb.num}/{tb.den} = {(double)tb}");
			Console.WriteLine($"AVERROR_EOF: {AVRESULT.EOF.Text}");

			using (var metadata = new AVDictionary())
			{
				metadata["title"] = "Example";
				metadata["year"] = "2026";
				// Cast gives the LINQ query typed entries, so each one's key and value can be
				// read.
				Console.WriteLine($"dictionary of {metadata.Count}: " + string.Join(", ", metadata.Cast<AVDictionaryEntry>().Select(e => e.key + "=" + e.value)));
			}

			byte[] data = Encoding.ASCII.GetBytes("123456789");
			// The CRC call neither presets nor inverts, so starting from 0xFFFFFFFF and XORing the
			// result with 0xFFFFFFFF gives the conventional CRC-32 of the nine ASCII bytes.
			Console.WriteLine($"CRC-32 of \"123456789\": {AVCRC.CRC(AVCRCId.CRC_32_IEEE_LE, 0xFFFFFFFF, data, 0, data.Length) ^ 0xFFFFFFFF:X8}");

			Console.WriteLine($"{AVBitStreamFilter.Filters.Count()} bitstream filters, {AVCodecParser.Parsers.Count()} parsers, {AVCodecDescriptor.Descriptors.Count()} codec descriptors");
			AVCodecDescriptor png = AVCodecDescriptor.Find("png");
			Console.WriteLine($"png: codec id {(int)png.id}, mime type {string.Join(", ", png.mime_types)}");
			AVCodecDescriptor h264 = AVCodecDescriptor.Find("h264");
			Console.WriteLine($"h264: codec id {(int)h264.id}, {h264.profiles.Count} profiles");

			// A bitmap becomes an rgb24 frame, goes through the png encoder and decoder, and comes
			// back as a bitmap.
			using (var bitmap = new Bitmap(64, 48))
			{
				// Red is x * 4 and green is y * 5, so pixel (10,20) is (40,100,128); the largest
				// values, 252 and 235, stay below 256.
				for (int y = 0; y < 48; y++) for (int x = 0; x < 64; x++) bitmap.SetPixel(x, y, Color.FromArgb(x * 4, y * 5, 128));
				AVCodec encoder = AVCodec.FindEncoder(png.id), decoder = AVCodec.FindDecoder(png.id);
				using var frame = AVFrame.FromImage(bitmap, AVPixelFormat.RGB24, false);
				using var options = new AVDictionary();
				options["video_size"] = "64x48";
				options["pixel_format"] = "rgb24";
				// A video encoder needs its size, pixel format and time base before it opens; here
				// they go in as open options.
				options["time_base"] = "1/25";
				using var enc = new AVCodecContext(encoder);
				using var packet = new AVPacket();
				// Each step runs only if the one before it succeeded; one frame is sent and one
				// packet received with no drain, so this relies on the encoder giving a packet for
				// a single frame.
				bool encoded = enc.Open(encoder, options).Succeeded && enc.SendFrame(frame).Succeeded && enc.ReceivePacket(packet).Succeeded;
				Console.WriteLine($"frame {frame.width}x{frame.height} {((AVPixelFormat)frame.format).name} from a bitmap, png encoder open {enc.IsOpened}, packet received {encoded}");
				using var dec = new AVCodecContext(decoder);
				using var decoded = new AVFrame();
				bool done = dec.Open(decoder).Succeeded && dec.SendPacket(packet).Succeeded && dec.ReceiveFrame(decoded).Succeeded;
				using var back = decoded.ToBitmap();
				Console.WriteLine($"decoded {done}: {decoded.width}x{decoded.height} {((AVPixelFormat)decoded.format).name}, pixel (10,20) {bitmap.GetPixel(10, 20)} -> bitmap {back.GetPixel(10, 20)}");
				// A null packet puts the decoder into draining mode, after which ReceiveFrame
				// reports end of stream once no frames remain.
				Console.WriteLine($"drained: {dec.SendPacket(null).Succeeded}, then {dec.ReceiveFrame(decoded).Text}");
			}

			// The message ends with its own newline because the log output adds none.
			AVLog.log(AVLogLevel.INFO, "logged through AVLog: 100% done\n");
		}
	}
}
