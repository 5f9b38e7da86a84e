/*
 * Stand-in for FFmpeg's libavcodec/libavformat 55 (the 2013 API) as src/FFMpegNet calls it:
 * avcodec_alloc_frame, avpicture_*, av_codec_next, avcodec_encode_*2, av_free_packet,
 * av_resample_*, av_oformat_next, av_guess_format, AVStream.codec and the muxing calls.
 * No registry serves that API, so this small library (libffmpeg-2013.so) does the work with a
 * rawvideo and a pcm_s16le encoder and the wav, rawvideo and yuv4mpegpipe muxers. It is written
 * from the C# callers. Scaling, resampling and the sample-format helpers are Debian's real
 * libswscale, libswresample and libavutil; this library uses libavutil for memory and images.
 *
 * The structs below are the global:: structs of src/FFMpegNet (Native.cs), field for field.
 */
#ifndef FFMPEG2013_H
#define FFMPEG2013_H

#include <stdint.h>
#include <libavutil/avutil.h>     /* AVMediaType, AVRational, AV_NOPTS_VALUE, AVERROR */
#include <libavutil/pixfmt.h>     /* AVPixelFormat: 0..14 numbered as FFMpegNet's */
#include <libavutil/samplefmt.h>  /* AVSampleFormat: U8..DBLP numbered as FFMpegNet's */

/* The ids of FFMpegNet.AVCodec.AVCodecID that the stand-in's codecs carry. */
enum AVCodecID {
	AV_CODEC_ID_NONE = 0,
	AV_CODEC_ID_RAWVIDEO = 14,
	AV_CODEC_ID_PCM_S16LE = 0x10000,
};

#define AVFMT_NOFILE 0x0001
#define AVFMT_RAWPICTURE 0x0020
#define AVFMT_NOTIMESTAMPS 0x0080
#define AVIO_FLAG_READ 1
#define AVIO_FLAG_WRITE 2
#define AV_PKT_FLAG_KEY 1

typedef struct AVFrac { int64_t val, num, den; } AVFrac;

typedef struct AVPicture {
	uint8_t *data[8];
	int linesize[8];
} AVPicture;

typedef struct AVFrame {
	uint8_t *data[8];          /* same start as AVPicture */
	int linesize[8];
	int width, height;
	int nb_samples;
	int format;
	int key_frame;
	int64_t pts;
	int coded_picture_number;
	void *opaque;
	int type;                  /* 0: buffer from avpicture_alloc, 1: planes from malloc */
	int sample_rate;
	int channels;
} AVFrame;

typedef struct AVPacket {
	int64_t pts, dts;
	uint8_t *data;
	int size;
	int stream_index;
	int flags;
	void *buf;                 /* the buffer an encoder allocated; av_free_packet frees only this */
} AVPacket;

typedef struct AVCodecContext AVCodecContext;

typedef struct AVCodec {
	const char *name, *long_name;
	enum AVMediaType type;
	enum AVCodecID id;
	int capabilities;
	int (*encode)(AVCodecContext *c, AVPacket *pkt, const AVFrame *frame);
	int (*decode)(void);       /* the stand-in has no decoders: always NULL */
	struct AVCodec *next;      /* registration list */
} AVCodec;

struct AVCodecContext {
	const AVCodec *codec;      /* set by avcodec_open2, cleared by avcodec_close */
	enum AVMediaType codec_type;
	enum AVCodecID codec_id;
	int codec_tag;
	int stream_codec_tag;
	int bit_rate;
	int bit_rate_tolerance;
	int global_quality;
	int compression_level;
	int flags, flags2;
	AVRational time_base;
	int ticks_per_frame;
	int delay;
	int frame_number;
	int block_align;
	int cutoff;
	int mb_decision;
	int strict_std_compliance;
	AVFrame *coded_frame;
	enum AVPixelFormat pix_fmt;
	int width, height, coded_width, coded_height;
	int qmin, qmax;
	int gop_size, me_method, max_b_frames;
	int sample_rate, channels;
	int64_t channel_layout;
	enum AVSampleFormat sample_fmt;
	int frame_size;
};

typedef struct AVSubtitleRect { int x, y, w, h, nb_colors; } AVSubtitleRect;
typedef struct AVSubtitle { int start_display_time, end_display_time; int64_t pts; } AVSubtitle;

typedef struct AVCodecTag { enum AVCodecID id; unsigned int tag; } AVCodecTag;

typedef struct AVIOContext AVIOContext;   /* opaque to the C# side */
typedef struct AVFormatContext AVFormatContext;

typedef struct AVOutputFormat {
	const char *name, *long_name, *mime_type, *extensions;
	enum AVCodecID audio_codec, video_codec;
	int flags;
	const AVCodecTag *const *codec_tag;
	struct AVOutputFormat *next;
	int (*write_header)(AVFormatContext *s);
	int (*write_packet)(AVFormatContext *s, AVPacket *pkt);
	int (*write_trailer)(AVFormatContext *s);
} AVOutputFormat;

typedef struct AVStream {
	int index;
	AVCodecContext *codec;
	AVFrac pts;                /* val: time written so far, in time_base units */
	AVRational time_base;
	AVRational r_frame_rate;
	AVRational avg_frame_rate;
	int64_t duration;
} AVStream;

struct AVFormatContext {
	AVOutputFormat *oformat;
	AVIOContext *pb;
	unsigned int nb_streams;
	AVStream **streams;
	int64_t data_offset;       /* the muxer's own: where the payload starts (wav) */
};

/* Shared between avcodec.c and avformat.c, not exported */
__attribute__((visibility("hidden"))) AVCodecContext *stub_alloc_codec_context(const AVCodec *codec);

#endif
