/*
 * Stand-in for libavcodec 55 (2013), the part src/FFMpegNet calls: codec registration and lookup,
 * opening and closing a codec context, the rawvideo and pcm_s16le encoders, frames, picture
 * buffers, packets and the old resampler's context. See ffmpeg2013.h.
 */
#include <errno.h>
#include <stdlib.h>
#include <string.h>
#include <libavutil/imgutils.h>
#include <libavutil/mem.h>
#include "ffmpeg2013.h"

#define CODEC_CAP_VARIABLE_FRAME_SIZE 0x10000

void av_free_packet(AVPacket *pkt);
AVFrame *avcodec_alloc_frame(void);

static uint8_t *new_packet_data(AVPacket *pkt, int size)
{
	av_free_packet(pkt);
	pkt->data = pkt->buf = av_malloc(size > 0 ? size : 1);
	if (!pkt->data)
		return NULL;
	pkt->size = size;
	return pkt->data;
}

/* Copies the picture's planes, tightly packed, into the packet. */
static int rawvideo_encode(AVCodecContext *c, AVPacket *pkt, const AVFrame *frame)
{
	int size = av_image_get_buffer_size(c->pix_fmt, c->width, c->height, 1);
	if (size < 0)
		return size;
	if (!new_packet_data(pkt, size))
		return AVERROR(ENOMEM);
	return av_image_copy_to_buffer(pkt->data, size, (const uint8_t *const *)frame->data, frame->linesize,
		c->pix_fmt, c->width, c->height, 1);
}

/* Copies the interleaved 16-bit samples into the packet. */
static int pcm_s16le_encode(AVCodecContext *c, AVPacket *pkt, const AVFrame *frame)
{
	int size = frame->nb_samples * c->channels * 2;
	if (frame->format != c->sample_fmt || !frame->data[0])
		return AVERROR(EINVAL);
	if (!new_packet_data(pkt, size))
		return AVERROR(ENOMEM);
	memcpy(pkt->data, frame->data[0], size);
	return size;
}

static AVCodec codecs[] = {
	{ "rawvideo", "raw video", AVMEDIA_TYPE_VIDEO, AV_CODEC_ID_RAWVIDEO, 0, rawvideo_encode, NULL, NULL },
	{ "pcm_s16le", "PCM signed 16-bit little-endian", AVMEDIA_TYPE_AUDIO, AV_CODEC_ID_PCM_S16LE,
		CODEC_CAP_VARIABLE_FRAME_SIZE, pcm_s16le_encode, NULL, NULL },
};

static AVCodec *first_codec;

/* Links the codec table into the list av_codec_next walks; calling it again changes nothing. */
void avcodec_register_all(void)
{
	size_t n = sizeof(codecs) / sizeof(codecs[0]);
	for (size_t i = 0; i + 1 < n; i++)
		codecs[i].next = &codecs[i + 1];
	first_codec = &codecs[0];
}

AVCodec *av_codec_next(const AVCodec *c)
{
	return c ? c->next : first_codec;
}

AVCodec *avcodec_find_encoder(enum AVCodecID id)
{
	for (AVCodec *c = first_codec; c; c = c->next)
		if (c->id == id && c->encode)
			return c;
	return NULL;
}

AVCodecContext *stub_alloc_codec_context(const AVCodec *codec)
{
	AVCodecContext *c = av_mallocz(sizeof(AVCodecContext));
	if (!c)
		return NULL;
	c->codec_type = codec ? codec->type : AVMEDIA_TYPE_UNKNOWN;
	c->codec_id = codec ? codec->id : AV_CODEC_ID_NONE;
	c->time_base = (AVRational){ 0, 1 };
	c->ticks_per_frame = 1;
	c->pix_fmt = AV_PIX_FMT_NONE;
	c->sample_fmt = AV_SAMPLE_FMT_NONE;
	return c;
}

/* Checks the settings the codec needs and fills in what follows from them. */
int avcodec_open2(AVCodecContext *c, const AVCodec *codec, void **options)
{
	(void)options;
	if (!c || !codec || c->codec || (c->codec_type != AVMEDIA_TYPE_UNKNOWN && c->codec_type != codec->type))
		return AVERROR(EINVAL);
	if (codec->type == AVMEDIA_TYPE_VIDEO) {
		if (c->pix_fmt < 0 || av_image_check_size(c->width, c->height, 0, NULL) < 0)
			return AVERROR(EINVAL);
	} else {
		if (c->sample_fmt != AV_SAMPLE_FMT_S16 || c->channels <= 0 || c->sample_rate <= 0)
			return AVERROR(EINVAL);
		c->block_align = c->channels * 2;
		c->bit_rate = c->sample_rate * c->channels * 16;
		c->frame_size = 0;
	}
	c->coded_frame = avcodec_alloc_frame();
	if (!c->coded_frame)
		return AVERROR(ENOMEM);
	c->codec = codec;
	c->codec_type = codec->type;
	c->codec_id = codec->id;
	c->frame_number = 0;
	return 0;
}

/* Frees the coded frame open gave the context. */
int avcodec_close(AVCodecContext *c)
{
	if (c) {
		c->codec = NULL;
		av_freep(&c->coded_frame);
	}
	return 0;
}

/* The stand-in's encoders keep no frames back, so there is nothing to flush. */
void avcodec_flush_buffers(AVCodecContext *c)
{
	(void)c;
}

static int encode(AVCodecContext *c, enum AVMediaType type, AVPacket *pkt, const AVFrame *frame, int *got_packet)
{
	int ret;
	*got_packet = 0;
	if (!c || !c->codec || c->codec->type != type || !pkt)
		return AVERROR(EINVAL);
	if (!frame)
		return 0;
	ret = c->codec->encode(c, pkt, frame);
	if (ret < 0)
		return ret;
	pkt->pts = pkt->dts = frame->pts;
	pkt->flags |= AV_PKT_FLAG_KEY;
	c->frame_number++;
	c->coded_frame->coded_picture_number = c->frame_number;
	*got_packet = 1;
	return 0;
}

int avcodec_encode_video2(AVCodecContext *c, AVPacket *pkt, const AVFrame *frame, int *got_packet)
{
	return encode(c, AVMEDIA_TYPE_VIDEO, pkt, frame, got_packet);
}

int avcodec_encode_audio2(AVCodecContext *c, AVPacket *pkt, const AVFrame *frame, int *got_packet)
{
	return encode(c, AVMEDIA_TYPE_AUDIO, pkt, frame, got_packet);
}

AVFrame *avcodec_alloc_frame(void)
{
	AVFrame *f = av_mallocz(sizeof(AVFrame));
	if (!f)
		return NULL;
	f->pts = AV_NOPTS_VALUE;
	f->key_frame = 1;
	f->format = -1;
	return f;
}

int avpicture_alloc(AVPicture *pic, enum AVPixelFormat fmt, int width, int height)
{
	int ret = av_image_alloc(pic->data, pic->linesize, width, height, fmt, 1);
	if (ret < 0)
		memset(pic, 0, sizeof(*pic));
	return ret;
}

void avpicture_free(AVPicture *pic)
{
	av_freep(&pic->data[0]);
	memset(pic, 0, sizeof(*pic));
}

/* Frees the data only when an encoder allocated it; data set by the caller stays the caller's. */
void av_free_packet(AVPacket *pkt)
{
	if (!pkt)
		return;
	if (pkt->buf && pkt->buf == pkt->data)
		av_free(pkt->buf);
	pkt->buf = NULL;
	pkt->data = NULL;
	pkt->size = 0;
}

/* Frees what the C# side allocated with malloc (AVPacket) */
void delete(void *p)
{
	free(p);
}

/* The old resampler's context. Nothing calls av_resample, so it holds only the settings it was made with. */
typedef struct AVResampleContext {
	int filter_length, phase_count, linear;
	int src_incr, dst_incr;
} AVResampleContext;

AVResampleContext *av_resample_init(int out_rate, int in_rate, int filter_length, int log2_phase_count,
	int linear, double cutoff)
{
	AVResampleContext *c;
	(void)cutoff;
	if (out_rate <= 0 || in_rate <= 0 || filter_length <= 0 || log2_phase_count < 0 || log2_phase_count > 16)
		return NULL;
	c = av_mallocz(sizeof(*c));
	if (!c)
		return NULL;
	c->filter_length = filter_length;
	c->phase_count = 1 << log2_phase_count;
	c->linear = linear;
	c->src_incr = out_rate;
	c->dst_incr = in_rate * c->phase_count;
	return c;
}

void av_resample_close(AVResampleContext *c)
{
	av_free(c);
}
