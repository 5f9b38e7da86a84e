global using AVRationalUnmanaged = global::AVRational;
using System.Runtime.InteropServices;

// Native FFmpeg 5.1 structures and enums (x86_64 and arm64 share the layout). Fields are declared
// only as far as the last one the wrappers read; the offsets were checked with offsetof against the
// installed headers. Structures the wrappers only point at carry no fields. Only the types that the
// wrappers' public conversions name are public, so callers' own code does not meet the rest.

#region Native enums
public enum AVPixelFormat { }
public enum AVSampleFormat { }
public enum AVColorSpace { }
internal enum AVCRCId_ { }
#endregion

#region Opaque structures
internal struct AVCodec { }
internal struct AVCodecParameters { }
internal struct AVSubtitle { }
internal struct AVPacket { }
internal struct AVClass { }
internal struct AVBufferRef { }
internal struct AVFrameSideData { }
internal struct AVPixFmtDescriptor { }
internal struct AVCodecParser { }
internal struct AVDictionaryUnmanaged { }
#endregion

#region libavutil
public struct AVRational
{
	public int num;
	public int den;
}

internal unsafe struct AVDictionaryEntryUnmanaged
{
	public sbyte* key;
	public sbyte* value;
}

internal struct AVMotionVectorUnmanaged
{
	public int source;
}

internal struct AVCRCunmanaged
{
	public uint value;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct AVFrame
{
	[FieldOffset(0)] public byte* data;
	[FieldOffset(64)] public int linesize;
	[FieldOffset(104)] public int width;
	[FieldOffset(108)] public int height;
	[FieldOffset(112)] public int nb_samples;
	[FieldOffset(116)] public int format;
	[FieldOffset(216)] public ulong channel_layout;
	[FieldOffset(224)] public global::AVBufferRef* buf;
}
#endregion

#region libavcodec
internal unsafe struct AVCodecContext
{
	public global::AVClass* av_class;
}

internal unsafe struct AVBSFContext
{
	public global::AVClass* av_class;
}

internal unsafe struct AVBitStreamFilter
{
	public sbyte* name;
}

internal unsafe struct AVPanScan
{
	public int id;
	public int width;
	public int height;
	public fixed short position[6];
}

internal unsafe struct AVProfile
{
	public int profile;
	public sbyte* name;
}

internal unsafe struct AVCodecDescriptorUnmanaged
{
	public int id;
	public int type;
	public sbyte* name;
	public sbyte* long_name;
	public int props;
	public sbyte** mime_types;
	public global::AVProfile* profiles;
}
#endregion
