/* avcodec.c: the codec half of the stand-in for libavcodec 51 (2007), see avformat.c. Codecs: pcm_s16le decoder and
 * encoder, rawvideo decoder; contexts, frames and the memory functions src/Multimedia calls. */
#include <stdlib.h>
#include <string.h>
#include "ffmpeg2007.h"

static AVCodec *first_codec;

void *av_malloc(size_t size) { return malloc(size); }
void av_free(void *ptr) { free(ptr); }
void av_freep(void *arg) { void **ptr = arg; free(*ptr); *ptr = NULL; }

/* operator new/delete of the mixed-mode assembly, which allocated packets and the protocol with them */
void *new(size_t size) { return malloc(size); }
void delete(void *ptr) { free(ptr); }

AVCodecContext *avcodec_alloc_context(void)
{
    AVCodecContext *c = calloc(1, sizeof(*c));
    c->codec_type = CODEC_TYPE_UNKNOWN;
    c->pix_fmt = PIX_FMT_NONE;
    c->time_base.den = 1;
    return c;
}

AVFrame *avcodec_alloc_frame(void)
{
    AVFrame *f = calloc(1, sizeof(*f));
    f->pts = AV_NOPTS_VALUE;
    return f;
}

/* pcm_s16le: the samples are the bytes, little-endian. With no frame size set, the encoder takes as many samples as
 * the output buffer holds. */
static int pcm_init(AVCodecContext *c)
{
    if (c->channels <= 0 || c->sample_rate <= 0)
        return -1;
    c->frame_size = 1;
    return 0;
}

static int pcm_encode(AVCodecContext *c, uint8_t *buf, int buf_size, const short *samples)
{
    int n = c->frame_size > 1 ? c->frame_size * c->channels : buf_size / 2, i;
    if (n * 2 > buf_size)
        return -1;
    for (i = 0; i < n; i++) {
        buf[2 * i] = samples[i] & 0xff;
        buf[2 * i + 1] = (samples[i] >> 8) & 0xff;
    }
    return n * 2;
}

static int pcm_decode(AVCodecContext *c, void *out, int *out_size, const uint8_t *buf, int buf_size)
{
    short *samples = out;
    int n = (buf_size < *out_size ? buf_size : *out_size) / 2, i;
    for (i = 0; i < n; i++)
        samples[i] = (short)(buf[2 * i] | buf[2 * i + 1] << 8);
    *out_size = n * 2;
    return n * 2;
}

/* Lays the planes of a picture of this format and size over buf; returns the picture's size in bytes. */
static int fill_picture(AVPicture *p, uint8_t *buf, int pix_fmt, int w, int h)
{
    int cw = w, ch = h, planes = 3, i;
    switch (pix_fmt) {
    case PIX_FMT_YUV420P: cw = (w + 1) / 2; ch = (h + 1) / 2; break;
    case PIX_FMT_YUV422P: cw = (w + 1) / 2; break;
    case PIX_FMT_YUV444P: break;
    case PIX_FMT_GRAY8: planes = 1; break;
    default: return -1;
    }
    memset(p, 0, sizeof(*p));
    p->data[0] = buf;
    p->linesize[0] = w;
    for (i = 1; i < planes; i++) {
        p->data[i] = p->data[i - 1] + (i == 1 ? w * h : cw * ch);
        p->linesize[i] = cw;
    }
    return w * h + (planes - 1) * cw * ch;
}

/* rawvideo: the packet is the picture; the frame's planes point into it. */
static int raw_decode(AVCodecContext *c, void *out, int *got_picture, const uint8_t *buf, int buf_size)
{
    int size = fill_picture(out, (uint8_t *)buf, c->pix_fmt, c->width, c->height);
    *got_picture = 0;
    if (size < 0 || size > buf_size)
        return -1;
    *got_picture = 1;
    return buf_size;
}

static AVCodec pcm_s16le_encoder = { "pcm_s16le", CODEC_TYPE_AUDIO, CODEC_ID_PCM_S16LE, pcm_init, pcm_encode, NULL };
static AVCodec pcm_s16le_decoder = { "pcm_s16le", CODEC_TYPE_AUDIO, CODEC_ID_PCM_S16LE, NULL, NULL, pcm_decode };
static AVCodec rawvideo_decoder = { "rawvideo", CODEC_TYPE_VIDEO, CODEC_ID_RAWVIDEO, NULL, NULL, raw_decode };

static void register_codec(AVCodec *codec)
{
    AVCodec **p = &first_codec;
    while (*p)
        p = &(*p)->next;
    *p = codec;
}

void avcodec_register_all(void)
{
    if (first_codec)
        return;
    register_codec(&pcm_s16le_encoder);
    register_codec(&pcm_s16le_decoder);
    register_codec(&rawvideo_decoder);
}

AVCodec *avcodec_find_encoder(int id)
{
    AVCodec *p;
    for (p = first_codec; p; p = p->next)
        if (p->id == id && p->encode)
            return p;
    return NULL;
}

AVCodec *avcodec_find_decoder(int id)
{
    AVCodec *p;
    for (p = first_codec; p; p = p->next)
        if (p->id == id && p->decode)
            return p;
    return NULL;
}

int avcodec_open(AVCodecContext *c, AVCodec *codec)
{
    if (c->codec || !codec)
        return -1;
    if (codec->init && codec->init(c) < 0)
        return -1;
    c->codec = codec;
    return 0;
}

int avcodec_close(AVCodecContext *c)
{
    c->codec = NULL;
    return 0;
}

int avcodec_encode_audio(AVCodecContext *c, uint8_t *buf, int buf_size, const short *samples)
{
    if (!c->codec || !c->codec->encode || c->codec->type != CODEC_TYPE_AUDIO)
        return -1;
    return c->codec->encode(c, buf, buf_size, samples);
}

int avcodec_decode_audio2(AVCodecContext *c, short *samples, int *frame_size_ptr, uint8_t *buf, int buf_size)
{
    if (!c->codec || !c->codec->decode || c->codec->type != CODEC_TYPE_AUDIO)
        return -1;
    return c->codec->decode(c, samples, frame_size_ptr, buf, buf_size);
}

int avcodec_decode_video(AVCodecContext *c, AVFrame *picture, int *got_picture_ptr, uint8_t *buf, int buf_size)
{
    if (!c->codec || !c->codec->decode || c->codec->type != CODEC_TYPE_VIDEO)
        return -1;
    return c->codec->decode(c, picture, got_picture_ptr, buf, buf_size);
}

/* packets whose data belongs to someone else */
void av_destruct_packet_nofree(AVPacket *pkt)
{
    pkt->data = NULL;
    pkt->size = 0;
}

static void destruct_packet(AVPacket *pkt)
{
    free(pkt->data);
    av_destruct_packet_nofree(pkt);
}

int av_new_packet(AVPacket *pkt, int size)
{
    pkt->data = malloc(size);
    if (!pkt->data)
        return -1;
    pkt->size = size;
    pkt->destruct = destruct_packet;
    return 0;
}
