using System;
using System.Linq;
using System.Text;

namespace FFmpeg.Example
{
	static class Program
	{
		static void Main()
		{
			uint version = LibAVFormat.Version;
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
				Console.WriteLine($"dictionary of {metadata.Count}: " + string.Join(", ", metadata.Cast<AVDictionaryEntry>().Select(e => e.key + "=" + e.value)));
			}

			byte[] data = Encoding.ASCII.GetBytes("123456789");
			Console.WriteLine($"CRC-32 of \"123456789\": {AVCRC.CRC(AVCRCId.CRC_32_IEEE_LE, 0xFFFFFFFF, data, 0, data.Length) ^ 0xFFFFFFFF:X8}");

			Console.WriteLine($"{AVBitStreamFilter.Filters.Count()} bitstream filters, {AVCodecParser.Parsers.Count()} parsers, {AVCodecDescriptor.Descriptors.Count()} codec descriptors");
			AVCodecDescriptor png = AVCodecDescriptor.Find("png");
			Console.WriteLine($"png: codec id {(int)png.id}, mime type {string.Join(", ", png.mime_types)}");
			AVCodecDescriptor h264 = AVCodecDescriptor.Find("h264");
			Console.WriteLine($"h264: codec id {(int)h264.id}, {h264.profiles.Count} profiles");

			AVLog.log(AVLogLevel.INFO, "logged through AVLog: 100% done\n");
		}
	}
}
