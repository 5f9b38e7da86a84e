/*
 * Stand-in for libavformat 55 (2013), the part src/FFMpegNet calls: the output format list and
 * guess, a format's codec table, file I/O (avio_open/avio_close), streams with their codec
 * context, and muxing through the wav, rawvideo and yuv4mpegpipe muxers. See ffmpeg2013.h.
 */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <libavutil/mem.h>
#include <libavutil/pixdesc.h>
#include "ffmpeg2013.h"

struct AVIOContext {
	FILE *file;
};

static int put(AVFormatContext *s, const void *buf, size_t size)
{
	return fwrite(buf, 1, size, s->pb->file) == size ? 0 : AVERROR(EIO);
}

static int put_le(AVFormatContext *s, uint32_t v, int bytes)
{
	uint8_t b[4] = { v, v >> 8, v >> 16, v >> 24 };
	return put(s, b, bytes);
}

static int one_stream(AVFormatContext *s, enum AVCodecID id)
{
	return s->nb_streams == 1 && s->streams[0]->codec->codec_id == id;
}

/* wav: a 44-byte RIFF header, the samples as they come, the sizes filled in by the trailer. */
static int wav_write_header(AVFormatContext *s)
{
	AVCodecContext *c;
	if (!one_stream(s, AV_CODEC_ID_PCM_S16LE))
		return AVERROR(EINVAL);
	c = s->streams[0]->codec;
	put(s, "RIFF\0\0\0\0WAVEfmt ", 16);
	put_le(s, 16, 4);
	put_le(s, 1, 2);
	put_le(s, c->channels, 2);
	put_le(s, c->sample_rate, 4);
	put_le(s, c->sample_rate * c->channels * 2, 4);
	put_le(s, c->channels * 2, 2);
	put_le(s, 16, 2);
	put(s, "data\0\0\0\0", 8);
	s->data_offset = ftell(s->pb->file);
	return ferror(s->pb->file) ? AVERROR(EIO) : 0;
}

static int raw_write_packet(AVFormatContext *s, AVPacket *pkt)
{
	return put(s, pkt->data, pkt->size);
}

static int wav_write_trailer(AVFormatContext *s)
{
	FILE *f = s->pb->file;
	long end = ftell(f);
	fseek(f, 4, SEEK_SET);
	put_le(s, end - 8, 4);
	fseek(f, s->data_offset - 4, SEEK_SET);
	put_le(s, end - s->data_offset, 4);
	fseek(f, end, SEEK_SET);
	return ferror(f) ? AVERROR(EIO) : 0;
}

static int rawvideo_write_header(AVFormatContext *s)
{
	return one_stream(s, AV_CODEC_ID_RAWVIDEO) ? 0 : AVERROR(EINVAL);
}

/* yuv4mpegpipe: takes raw pictures (AVFMT_RAWPICTURE), the packet's data is an AVPicture. */
static const char *y4m_colorspace(enum AVPixelFormat fmt)
{
	switch (fmt) {
	case AV_PIX_FMT_YUV420P: return "420jpeg";
	case AV_PIX_FMT_YUV422P: return "422";
	case AV_PIX_FMT_YUV444P: return "444";
	case AV_PIX_FMT_GRAY8: return "mono";
	default: return NULL;
	}
}

static int y4m_write_header(AVFormatContext *s)
{
	AVCodecContext *c;
	if (!one_stream(s, AV_CODEC_ID_RAWVIDEO) || !y4m_colorspace(s->streams[0]->codec->pix_fmt))
		return AVERROR(EINVAL);
	c = s->streams[0]->codec;
	fprintf(s->pb->file, "YUV4MPEG2 W%d H%d F%d:%d Ip A0:0 C%s\n", c->width, c->height,
		c->time_base.den, c->time_base.num, y4m_colorspace(c->pix_fmt));
	return ferror(s->pb->file) ? AVERROR(EIO) : 0;
}

static int y4m_write_packet(AVFormatContext *s, AVPacket *pkt)
{
	AVCodecContext *c = s->streams[pkt->stream_index]->codec;
	const AVPicture *pic = (const AVPicture *)pkt->data;
	int hshift, vshift, planes = av_pix_fmt_count_planes(c->pix_fmt);
	if (!pic || pkt->size < (int)sizeof(AVPicture))
		return AVERROR(EINVAL);
	av_pix_fmt_get_chroma_sub_sample(c->pix_fmt, &hshift, &vshift);
	put(s, "FRAME\n", 6);
	for (int p = 0; p < planes; p++) {
		int w = p ? -((-c->width) >> hshift) : c->width;
		int h = p ? -((-c->height) >> vshift) : c->height;
		for (int y = 0; y < h; y++)
			put(s, pic->data[p] + (size_t)y * pic->linesize[p], w);
	}
	return ferror(s->pb->file) ? AVERROR(EIO) : 0;
}

static const AVCodecTag wav_tags[] = { { AV_CODEC_ID_PCM_S16LE, 1 }, { AV_CODEC_ID_NONE, 0 } };
static const AVCodecTag *const wav_tag_tables[] = { wav_tags, NULL };

static AVOutputFormat yuv4mpegpipe = {
	"yuv4mpegpipe", "YUV4MPEG pipe", NULL, "y4m", AV_CODEC_ID_NONE, AV_CODEC_ID_RAWVIDEO, AVFMT_RAWPICTURE,
	NULL, NULL, y4m_write_header, y4m_write_packet, NULL
};
static AVOutputFormat wav = {
	"wav", "WAV / WAVE (Waveform Audio)", "audio/x-wav", "wav", AV_CODEC_ID_PCM_S16LE, AV_CODEC_ID_NONE, 0,
	wav_tag_tables, &yuv4mpegpipe, wav_write_header, raw_write_packet, wav_write_trailer
};
static AVOutputFormat rawvideo = {
	"rawvideo", "raw video", NULL, "yuv,rgb", AV_CODEC_ID_NONE, AV_CODEC_ID_RAWVIDEO, AVFMT_NOTIMESTAMPS,
	NULL, &wav, rawvideo_write_header, raw_write_packet, NULL
};

AVOutputFormat *av_oformat_next(const AVOutputFormat *f)
{
	return f ? f->next : &rawvideo;
}

static int has_extension(const char *filename, const char *extensions)
{
	const char *ext = filename ? strrchr(filename, '.') : NULL;
	size_t n;
	if (!ext || !extensions)
		return 0;
	n = strlen(++ext);
	for (const char *e = extensions; *e; e += strcspn(e, ",") + (e[strcspn(e, ",")] == ',')) {
		if (strcspn(e, ",") == n && !strncasecmp(e, ext, n))
			return 1;
	}
	return 0;
}

/* The best match: short name counts most, then MIME type, then the file name's extension. */
AVOutputFormat *av_guess_format(const char *short_name, const char *filename, const char *mime_type)
{
	AVOutputFormat *best = NULL;
	int best_score = 0;
	for (AVOutputFormat *f = av_oformat_next(NULL); f; f = av_oformat_next(f)) {
		int score = 0;
		if (short_name && !strcmp(f->name, short_name))
			score += 100;
		if (mime_type && f->mime_type && !strcmp(f->mime_type, mime_type))
			score += 10;
		if (has_extension(filename, f->extensions))
			score += 5;
		if (score > best_score) {
			best_score = score;
			best = f;
		}
	}
	return best;
}

/* The index-th codec of the format's codec tables, AV_CODEC_ID_NONE past the end. */
enum AVCodecID av_codec_get_id(const AVCodecTag *const *tags, unsigned int index)
{
	for (int i = 0; tags && tags[i]; i++)
		for (const AVCodecTag *t = tags[i]; t->id != AV_CODEC_ID_NONE; t++)
			if (index-- == 0)
				return t->id;
	return AV_CODEC_ID_NONE;
}

AVFormatContext *avformat_alloc_context(void)
{
	return av_mallocz(sizeof(AVFormatContext));
}

AVStream *avformat_new_stream(AVFormatContext *s, const AVCodec *c)
{
	AVStream *st, **streams;
	if (!s || !(streams = av_realloc_array(s->streams, s->nb_streams + 1, sizeof(*streams))))
		return NULL;
	s->streams = streams;
	if (!(st = av_mallocz(sizeof(AVStream))))
		return NULL;
	if (!(st->codec = stub_alloc_codec_context(c))) {
		av_free(st);
		return NULL;
	}
	st->index = s->nb_streams;
	st->time_base = (AVRational){ 0, 1 };
	st->pts = (AVFrac){ 0, 0, 1 };
	st->duration = AV_NOPTS_VALUE;
	s->streams[s->nb_streams++] = st;
	return st;
}

int avio_open(AVIOContext **s, const char *url, int flags)
{
	const char *mode = (flags & AVIO_FLAG_WRITE) ? ((flags & AVIO_FLAG_READ) ? "w+b" : "wb") : "rb";
	FILE *file;
	*s = NULL;
	if (!url || !(flags & (AVIO_FLAG_READ | AVIO_FLAG_WRITE)))
		return AVERROR(EINVAL);
	if (!(file = fopen(url, mode)))
		return AVERROR(errno);
	if (!(*s = av_mallocz(sizeof(AVIOContext)))) {
		fclose(file);
		return AVERROR(ENOMEM);
	}
	(*s)->file = file;
	return 0;
}

int avio_close(AVIOContext *s)
{
	int ret;
	if (!s)
		return 0;
	ret = fclose(s->file) ? AVERROR(errno) : 0;
	av_free(s);
	return ret;
}

/* Gives each stream its time base (audio: 1/sample rate, video: the codec's) and writes the header. */
int avformat_write_header(AVFormatContext *s, void **options)
{
	(void)options;
	if (!s || !s->oformat || !s->pb || !s->nb_streams)
		return AVERROR(EINVAL);
	for (unsigned int i = 0; i < s->nb_streams; i++) {
		AVStream *st = s->streams[i];
		AVCodecContext *c = st->codec;
		st->time_base = c->codec_type == AVMEDIA_TYPE_AUDIO ? (AVRational){ 1, c->sample_rate } : c->time_base;
		if (st->time_base.num <= 0 || st->time_base.den <= 0)
			return AVERROR(EINVAL);
		st->r_frame_rate = st->avg_frame_rate = c->codec_type == AVMEDIA_TYPE_VIDEO
			? (AVRational){ c->time_base.den, c->time_base.num } : (AVRational){ 0, 1 };
		st->pts = (AVFrac){ 0, 0, 1 };
	}
	return s->oformat->write_header(s);
}

/* Writes the packet at once; st->pts.val counts the time written (samples or frames). */
int av_write_frame(AVFormatContext *s, AVPacket *pkt)
{
	AVStream *st;
	int ret;
	if (!pkt)
		return fflush(s->pb->file) ? AVERROR(errno) : 1;
	if (pkt->stream_index < 0 || (unsigned int)pkt->stream_index >= s->nb_streams || !pkt->data)
		return AVERROR(EINVAL);
	st = s->streams[pkt->stream_index];
	if ((ret = s->oformat->write_packet(s, pkt)) < 0)
		return ret;
	st->pts.val += st->codec->codec_type == AVMEDIA_TYPE_AUDIO ? pkt->size / st->codec->block_align : 1;
	return 0;
}

/* The stand-in's muxers take one stream each, so there is nothing to interleave. */
int av_interleaved_write_frame(AVFormatContext *s, AVPacket *pkt)
{
	return av_write_frame(s, pkt);
}

int av_write_trailer(AVFormatContext *s)
{
	int ret = s->oformat->write_trailer ? s->oformat->write_trailer(s) : 0;
	for (unsigned int i = 0; i < s->nb_streams; i++)
		s->streams[i]->duration = s->streams[i]->pts.val;
	return ret;
}
