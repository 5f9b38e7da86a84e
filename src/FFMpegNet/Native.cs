using System.Runtime.InteropServices;

// The native structs of libavcodec/libavformat 55 that the wrappers read through pointers. They are
// laid out as the stand-in stubs/ffmpeg-2013 declares them (ffmpeg2013.h), field for field.

#region Native enums and opaque types
/// <summary>
/// Native enums: the values are those of FFMpegNet.AVUtil.AVMediaType, FFMpegNet.AVCodec.AVCodecID,
/// FFMpegNet.AVUtil.AVPixelFormat and FFMpegNet.AVCodec.AVSampleFormat, cast straight across.
/// </summary>
public enum AVMediaType { }
public enum AVCodecID { }
public enum AVPixelFormat { }
public enum AVSampleFormat { }

/// <summary>
/// Only pointers to these are used; their fields belong to the native code.
/// </summary>
public struct AVIOContext { }
public struct AVResampleContext { }
public struct SwsContext { }
public struct SwrContext { }
#endregion

#region Frames and packets
/// <summary>
/// The eight data pointers of a frame or picture; the array converts to byte*[] for sws_scale.
/// </summary>
public unsafe struct byte_ptrArray8
{
    public byte* _0, _1, _2, _3, _4, _5, _6, _7;

    public byte* this[int i]
    {
        get { fixed (byte** p = &_0) return p[i]; }
        set { fixed (byte** p = &_0) p[i] = value; }
    }

    public static implicit operator byte*[](byte_ptrArray8 a)
    {
        return new byte*[] { a._0, a._1, a._2, a._3, a._4, a._5, a._6, a._7 };
    }
}

public unsafe struct AVPicture
{
    public byte_ptrArray8 data;
    public fixed int linesize[8];
}

/// <summary>
/// Starts as AVPicture does, so a frame can be handed on as a picture.
/// </summary>
public unsafe struct AVFrame
{
    public byte_ptrArray8 data;
    public fixed int linesize[8];
    public int width;
    public int height;
    public int nb_samples;
    public int format;
    public int key_frame;
    public long pts;
    public int coded_picture_number;
    public void* opaque;
    public int type;        // 0: buffer from avpicture_alloc, 1: planes from malloc
    public int sample_rate;
    public int channels;
}

public unsafe struct AVPacket
{
    public long pts;
    public long dts;
    public byte* data;
    public int size;
    public int stream_index;
    public int flags;
    public void* buf;       // the buffer an encoder allocated; av_free_packet frees only this
}

public struct AVSubtitleRect
{
    public int x, y, w, h, nb_colors;
}

public struct AVSubtitle
{
    public int start_display_time;
    public int end_display_time;
    public long pts;
}
#endregion

#region Codecs
public unsafe struct AVCodec
{
    public byte* name;
    public byte* long_name;
    public AVMediaType type;
    public AVCodecID id;
    public int capabilities;
    public nint encode;
    public nint decode;
    public AVCodec* next;
}

public unsafe struct AVCodecContext
{
    public AVCodec* codec;
    public AVMediaType codec_type;
    public AVCodecID codec_id;
    public int codec_tag;
    public int stream_codec_tag;
    public int bit_rate;
    public int bit_rate_tolerance;
    public int global_quality;
    public int compression_level;
    public int flags;
    public int flags2;
    public AVRational time_base;
    public int ticks_per_frame;
    public int delay;
    public int frame_number;
    public int block_align;
    public int cutoff;
    public int mb_decision;
    public int strict_std_compliance;
    public AVFrame* coded_frame;
    public AVPixelFormat pix_fmt;
    public int width;
    public int height;
    public int coded_width;
    public int coded_height;
    public int qmin;
    public int qmax;
    public int gop_size;
    public int me_method;
    public int max_b_frames;
    public int sample_rate;
    public int channels;
    public long channel_layout;
    public AVSampleFormat sample_fmt;
    public int frame_size;
}
#endregion

#region Formats and streams
public struct AVRational
{
    public int num;
    public int den;
}

public struct AVFrac
{
    public long val;
    public long num;
    public long den;
}

public struct AVCodecTag
{
    public AVCodecID id;
    public uint tag;
}

public unsafe struct AVOutputFormat
{
    public byte* name;
    public byte* long_name;
    public byte* mime_type;
    public byte* extensions;
    public AVCodecID audio_codec;
    public AVCodecID video_codec;
    public int flags;
    public AVCodecTag** codec_tag;
    public AVOutputFormat* next;
    public void* write_header;
    public void* write_packet;
    public void* write_trailer;
}

public unsafe struct AVStream
{
    public int index;
    public AVCodecContext* codec;
    public AVFrac pts;
    public AVRational time_base;
    public AVRational r_frame_rate;
    public AVRational avg_frame_rate;
    public long duration;
}

public unsafe struct AVFormatContext
{
    public AVOutputFormat* oformat;
    public AVIOContext* pb;
    public uint nb_streams;
    public AVStream** streams;
    public long data_offset;
}
#endregion
