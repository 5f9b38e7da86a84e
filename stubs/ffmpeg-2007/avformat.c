/* Stand-in for libavformat/libavcodec 51 (FFmpeg as of 2007: av_open_input_file, url_fopen, register_protocol,
 * guess_format, avcodec_decode_audio2), which src/Multimedia/FFmpeg was linked with. No registry serves that API, so
 * this library (libffmpeg-2007.so) gives the functions src/Multimedia calls, written from their callers there, over
 * the structs of ffmpeg2007.h. It does real work: a protocol registry ("name:rest" URLs go through the registered
 * protocol's callbacks), the wav demuxer and muxer, the yuv4mpegpipe demuxer, the rawvideo muxer, and (avcodec.c) the
 * pcm_s16le decoder and encoder and the rawvideo decoder. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "ffmpeg2007.h"

/* protocols and byte I/O */

static URLProtocol *first_protocol;

int register_protocol(URLProtocol *protocol)
{
    URLProtocol **p = &first_protocol;
    while (*p)
        p = &(*p)->next;
    protocol->next = NULL;
    *p = protocol;
    return 0;
}

int url_fopen(ByteIOContext *s, const char *filename, int flags)
{
    const char *colon = strchr(filename, ':');
    URLProtocol *p;
    URLContext *h;

    memset(s, 0, sizeof(*s));
    if (!colon)
        return -1;
    for (p = first_protocol; p; p = p->next)
        if (strlen(p->name) == (size_t)(colon - filename) && !strncmp(p->name, filename, colon - filename))
            break;
    if (!p)
        return -1;
    h = calloc(1, sizeof(*h) + strlen(filename));
    h->prot = p;
    h->flags = flags;
    strcpy(h->filename, filename);
    if (p->url_open(h, filename, flags) < 0) {
        free(h);
        return -1;
    }
    s->h = h;
    return 0;
}

int url_fclose(ByteIOContext *s)
{
    int ret = 0;
    if (s->h) {
        ret = s->h->prot->url_close(s->h);
        free(s->h);
        s->h = NULL;
    }
    return ret;
}

/* reads through the buffer, which fills up before it starts over: what was read since then can be gone back to */
int get_buffer(ByteIOContext *s, unsigned char *buf, int size)
{
    int done = 0, n = 0, chunk;
    while (done < size) {
        if (s->buf_pos == s->buf_len) {
            if (s->buf_len == IO_BUFFER_SIZE)
                s->buf_pos = s->buf_len = 0;
            if ((n = s->h->prot->url_read(s->h, s->buffer + s->buf_len, IO_BUFFER_SIZE - s->buf_len)) <= 0)
                break;
            s->buf_len += n;
            s->pos += n;
        }
        chunk = size - done < s->buf_len - s->buf_pos ? size - done : s->buf_len - s->buf_pos;
        memcpy(buf + done, s->buffer + s->buf_pos, chunk);
        s->buf_pos += chunk;
        done += chunk;
    }
    if (done < size)
        s->eof_reached = 1;
    if (n < 0)
        s->error = n;
    return done;
}

static void put_buffer(ByteIOContext *s, const unsigned char *buf, int size)
{
    while (size > 0 && !s->error) {
        int n = s->h->prot->url_write(s->h, (unsigned char *)buf, size);
        if (n <= 0)
            s->error = -1;
        else
            buf += n, size -= n;
    }
}

int64_t url_fseek(ByteIOContext *s, int64_t offset, int whence)
{
    int64_t start = s->pos - s->buf_len;

    /* a place still in the buffer needs no seek of the source, so a streamed one can go back there too */
    if (whence == SEEK_SET && s->buf_len > 0 && offset >= start && offset <= s->pos) {
        s->eof_reached = 0;
        s->buf_pos = (int)(offset - start);
        return offset;
    }
    if (s->h->is_streamed)
        return -1;
    s->eof_reached = 0;
    s->buf_pos = s->buf_len = 0;
    return s->pos = s->h->prot->url_seek(s->h, offset, whence);
}

static unsigned get_le(ByteIOContext *s, int bytes)
{
    unsigned char b[4] = { 0 };
    unsigned v = 0;
    get_buffer(s, b, bytes);
    while (bytes--)
        v = v << 8 | b[bytes];
    return v;
}

static void put_le(ByteIOContext *s, unsigned v, int bytes)
{
    unsigned char b[4];
    int i;
    for (i = 0; i < bytes; i++, v >>= 8)
        b[i] = v & 0xff;
    put_buffer(s, b, bytes);
}

static void skip(ByteIOContext *s, unsigned size)
{
    unsigned char b[256];
    while (size > 0 && !s->eof_reached) {
        unsigned n = size < sizeof(b) ? size : sizeof(b);
        get_buffer(s, b, n);
        size -= n;
    }
}

/* reads a line of at most size - 1 bytes, without its '\n'; returns its length, -1 at the end */
static int get_line(ByteIOContext *s, char *buf, int size)
{
    int n = 0;
    unsigned char c;
    while (get_buffer(s, &c, 1) == 1 && c != '\n')
        if (n < size - 1)
            buf[n++] = c;
    buf[n] = 0;
    return n == 0 && s->eof_reached ? -1 : n;
}

/* contexts and streams */

AVFormatContext *av_alloc_format_context(void)
{
    AVFormatContext *s = calloc(1, sizeof(*s));
    s->streams = calloc(MAX_STREAMS, sizeof(*s->streams));
    return s;
}

AVStream *av_new_stream(AVFormatContext *s, int id)
{
    AVStream *st;
    if (s->nb_streams >= MAX_STREAMS)
        return NULL;
    st = calloc(1, sizeof(*st));
    st->codec = avcodec_alloc_context();
    st->index = s->nb_streams;
    st->id = id;
    st->time_base.den = 1;
    st->start_time = AV_NOPTS_VALUE;
    st->duration = AV_NOPTS_VALUE;
    s->streams[s->nb_streams++] = st;
    return st;
}

static void free_context(AVFormatContext *s)
{
    int i;
    for (i = 0; i < s->nb_streams; i++) {
        free(s->streams[i]->codec);
        free(s->streams[i]);
    }
    free(s->streams);
    free(s->priv_data);
    free(s);
}

static void set_time_base(AVStream *st, int num, int den)
{
    st->time_base.num = st->codec->time_base.num = num;
    st->time_base.den = st->codec->time_base.den = den;
}

/* wav: RIFF/WAVE with a "fmt " chunk (PCM, 16 bits) and a "data" chunk */

typedef struct WavContext {
    int64_t data_left;  /* demuxer: bytes of "data" not read yet; muxer: bytes written */
    int64_t samples;    /* demuxer: sample frames read */
} WavContext;

static int wav_probe(const uint8_t *buf, int size)
{
    return size >= 12 && !memcmp(buf, "RIFF", 4) && !memcmp(buf + 8, "WAVE", 4);
}

static int wav_read_header(AVFormatContext *s)
{
    ByteIOContext *pb = &s->pb;
    AVStream *st = NULL;
    unsigned char tag[4];
    unsigned size;

    skip(pb, 12);
    for (;;) {
        if (get_buffer(pb, tag, 4) < 4)
            return -1;
        size = get_le(pb, 4);
        if (!memcmp(tag, "fmt ", 4) && !st && size >= 16) {
            int format_tag = get_le(pb, 2), channels = get_le(pb, 2), rate = get_le(pb, 4), bits;
            get_le(pb, 4); /* bytes per second */
            get_le(pb, 2); /* block align */
            bits = get_le(pb, 2);
            skip(pb, size - 16 + (size & 1));
            if (format_tag != 1 || bits != 16 || channels <= 0 || rate <= 0)
                return -1;
            st = av_new_stream(s, 0);
            st->codec->codec_type = CODEC_TYPE_AUDIO;
            st->codec->codec_id = CODEC_ID_PCM_S16LE;
            st->codec->channels = channels;
            st->codec->sample_rate = rate;
            st->codec->bit_rate = rate * channels * 16;
            set_time_base(st, 1, rate);
        } else if (!memcmp(tag, "data", 4) && st) {
            WavContext *w = s->priv_data = calloc(1, sizeof(WavContext));
            w->data_left = size;
            st->start_time = 0;
            st->duration = size / (2 * st->codec->channels);
            return 0;
        } else {
            skip(pb, size + (size & 1));
        }
    }
}

static int wav_read_packet(AVFormatContext *s, AVPacket *pkt)
{
    WavContext *w = s->priv_data;
    int block = 2 * s->streams[0]->codec->channels;
    int size = 4096 / block * block;

    if (w->data_left < size)
        size = (int)w->data_left / block * block;
    if (size <= 0 || av_new_packet(pkt, size) < 0)
        return -1;
    pkt->size = get_buffer(&s->pb, pkt->data, size) / block * block;
    if (pkt->size <= 0) {
        pkt->destruct(pkt);
        return -1;
    }
    w->data_left -= pkt->size;
    pkt->stream_index = 0;
    pkt->pts = pkt->dts = w->samples;
    pkt->duration = pkt->size / block;
    w->samples += pkt->duration;
    return 0;
}

static int wav_write_header(AVFormatContext *s)
{
    ByteIOContext *pb = &s->pb;
    AVCodecContext *c;

    if (s->nb_streams != 1 || s->streams[0]->codec->codec_id != CODEC_ID_PCM_S16LE)
        return -1;
    c = s->streams[0]->codec;
    s->priv_data = calloc(1, sizeof(WavContext));
    put_buffer(pb, (const unsigned char *)"RIFF", 4);
    put_le(pb, 0, 4); /* patched by the trailer */
    put_buffer(pb, (const unsigned char *)"WAVEfmt ", 8);
    put_le(pb, 16, 4);
    put_le(pb, 1, 2);
    put_le(pb, c->channels, 2);
    put_le(pb, c->sample_rate, 4);
    put_le(pb, c->sample_rate * c->channels * 2, 4);
    put_le(pb, c->channels * 2, 2);
    put_le(pb, 16, 2);
    put_buffer(pb, (const unsigned char *)"data", 4);
    put_le(pb, 0, 4); /* patched by the trailer */
    set_time_base(s->streams[0], 1, c->sample_rate);
    return pb->error;
}

static int wav_write_packet(AVFormatContext *s, AVPacket *pkt)
{
    if (!s->priv_data)
        return -1; /* no header written */
    put_buffer(&s->pb, pkt->data, pkt->size);
    ((WavContext *)s->priv_data)->data_left += pkt->size;
    return s->pb.error;
}

static int wav_write_trailer(AVFormatContext *s)
{
    ByteIOContext *pb = &s->pb;
    unsigned data;

    if (!s->priv_data)
        return -1; /* no header written */
    data = (unsigned)((WavContext *)s->priv_data)->data_left;
    if (!pb->h->is_streamed) {
        url_fseek(pb, 4, SEEK_SET);
        put_le(pb, 36 + data, 4);
        url_fseek(pb, 40, SEEK_SET);
        put_le(pb, data, 4);
        url_fseek(pb, 0, SEEK_END);
    }
    return pb->error;
}

/* yuv4mpegpipe: "YUV4MPEG2 W.. H.. F..:.. C..." then "FRAME" lines, each followed by one planar picture */

typedef struct Y4mContext {
    int frame_size;
    int64_t frames;
} Y4mContext;

static int y4m_probe(const uint8_t *buf, int size)
{
    return size >= 9 && !memcmp(buf, "YUV4MPEG2", 9);
}

static int y4m_read_header(AVFormatContext *s)
{
    char line[256], *tok, *save;
    int w = 0, h = 0, num = 0, den = 0, pix_fmt = PIX_FMT_YUV420P, cw, ch;
    AVStream *st;
    Y4mContext *y;

    if (get_line(&s->pb, line, sizeof(line)) < 9 || memcmp(line, "YUV4MPEG2", 9))
        return -1;
    for (tok = strtok_r(line + 9, " ", &save); tok; tok = strtok_r(NULL, " ", &save)) {
        switch (tok[0]) {
        case 'W': w = atoi(tok + 1); break;
        case 'H': h = atoi(tok + 1); break;
        case 'F': sscanf(tok + 1, "%d:%d", &num, &den); break;
        case 'C':
            if (!strncmp(tok + 1, "420", 3)) pix_fmt = PIX_FMT_YUV420P;
            else if (!strcmp(tok + 1, "422")) pix_fmt = PIX_FMT_YUV422P;
            else if (!strcmp(tok + 1, "444")) pix_fmt = PIX_FMT_YUV444P;
            else if (!strcmp(tok + 1, "mono")) pix_fmt = PIX_FMT_GRAY8;
            else return -1;
            break;
        }
    }
    if (w <= 0 || h <= 0 || num <= 0 || den <= 0)
        return -1;
    cw = pix_fmt == PIX_FMT_YUV444P ? w : (w + 1) / 2;
    ch = pix_fmt == PIX_FMT_YUV420P ? (h + 1) / 2 : h;
    y = s->priv_data = calloc(1, sizeof(Y4mContext));
    y->frame_size = w * h + (pix_fmt == PIX_FMT_GRAY8 ? 0 : 2 * cw * ch);
    st = av_new_stream(s, 0);
    st->codec->codec_type = CODEC_TYPE_VIDEO;
    st->codec->codec_id = CODEC_ID_RAWVIDEO;
    st->codec->width = w;
    st->codec->height = h;
    st->codec->pix_fmt = pix_fmt;
    st->codec->bit_rate = (int)((int64_t)y->frame_size * 8 * num / den);
    set_time_base(st, den, num);
    st->start_time = 0;
    return 0;
}

static int y4m_read_packet(AVFormatContext *s, AVPacket *pkt)
{
    Y4mContext *y = s->priv_data;
    char line[256];

    if (get_line(&s->pb, line, sizeof(line)) < 5 || memcmp(line, "FRAME", 5))
        return -1;
    if (av_new_packet(pkt, y->frame_size) < 0)
        return -1;
    if (get_buffer(&s->pb, pkt->data, y->frame_size) < y->frame_size) {
        pkt->destruct(pkt);
        return -1;
    }
    pkt->stream_index = 0;
    pkt->pts = pkt->dts = y->frames++;
    pkt->duration = 1;
    return 0;
}

/* rawvideo muxer: the packets as they come */

static int raw_write_header(AVFormatContext *s) { return 0; }
static int raw_write_trailer(AVFormatContext *s) { return 0; }

static int raw_write_packet(AVFormatContext *s, AVPacket *pkt)
{
    put_buffer(&s->pb, pkt->data, pkt->size);
    return s->pb.error;
}

/* format registry */

static AVInputFormat wav_demuxer = { "wav", wav_probe, wav_read_header, wav_read_packet };
static AVInputFormat y4m_demuxer = { "yuv4mpegpipe", y4m_probe, y4m_read_header, y4m_read_packet };
static AVOutputFormat wav_muxer = { "wav", "wav format", "audio/x-wav", "wav", CODEC_ID_PCM_S16LE, CODEC_ID_NONE,
                                    wav_write_header, wav_write_packet, wav_write_trailer };
static AVOutputFormat raw_muxer = { "rawvideo", "raw video format", NULL, "yuv,rgb", CODEC_ID_NONE,
                                    CODEC_ID_RAWVIDEO, raw_write_header, raw_write_packet, raw_write_trailer };

static AVInputFormat *first_iformat;
static AVOutputFormat *first_oformat;

void av_register_all(void)
{
    if (first_iformat)
        return;
    avcodec_register_all();
    first_iformat = &wav_demuxer;
    wav_demuxer.next = &y4m_demuxer;
    first_oformat = &wav_muxer;
    wav_muxer.next = &raw_muxer;
}

/* 1 when filename ends in "." and one of the comma-separated extensions */
static int match_ext(const char *filename, const char *extensions)
{
    const char *dot = filename ? strrchr(filename, '.') : NULL, *p = extensions;
    size_t n;
    if (!dot || !p)
        return 0;
    for (dot++; *p; p += n + (p[n] == ',')) {
        n = strcspn(p, ",");
        if (n == strlen(dot) && !strncasecmp(p, dot, n))
            return 1;
    }
    return 0;
}

AVOutputFormat *guess_format(const char *short_name, const char *filename, const char *mime_type)
{
    AVOutputFormat *f, *best = NULL;
    int best_score = 0;
    for (f = first_oformat; f; f = f->next) {
        int score = 0;
        if (short_name && !strcmp(f->name, short_name))
            score += 100;
        if (mime_type && f->mime_type && !strcmp(f->mime_type, mime_type))
            score += 10;
        if (match_ext(filename, f->extensions))
            score += 5;
        if (score > best_score)
            best = f, best_score = score;
    }
    return best;
}

/* input */

int av_open_input_file(AVFormatContext **ic_ptr, const char *filename, AVInputFormat *fmt, int buf_size,
                       AVFormatParameters *ap)
{
    AVFormatContext *s = av_alloc_format_context();
    unsigned char probe[64];
    int n;

    *ic_ptr = NULL;
    snprintf(s->filename, sizeof(s->filename), "%s", filename);
    if (url_fopen(&s->pb, filename, URL_RDONLY) < 0) {
        free_context(s);
        return -1;
    }
    if (!fmt) {
        n = get_buffer(&s->pb, probe, sizeof(probe));
        for (fmt = first_iformat; fmt && !fmt->read_probe(probe, n); fmt = fmt->next)
            ;
        if (url_fseek(&s->pb, 0, SEEK_SET) != 0)
            fmt = NULL;
    }
    s->iformat = fmt;
    if (!fmt || fmt->read_header(s) < 0) {
        url_fclose(&s->pb);
        free_context(s);
        return -1;
    }
    *ic_ptr = s;
    return 0;
}

int av_find_stream_info(AVFormatContext *s)
{
    return s->nb_streams > 0 ? 0 : -1;
}

int av_read_frame(AVFormatContext *s, AVPacket *pkt)
{
    return s->iformat->read_packet(s, pkt);
}

void av_close_input_file(AVFormatContext *s)
{
    url_fclose(&s->pb);
    free_context(s);
}

void dump_format(AVFormatContext *s, int index, const char *url, int is_output)
{
    const char *name = s->oformat ? s->oformat->name : s->iformat ? s->iformat->name : "?";
    int i;
    fprintf(stderr, "%s #%d, %s, %s '%s':\n", is_output ? "Output" : "Input", index, name,
            is_output ? "to" : "from", url);
    for (i = 0; i < s->nb_streams; i++) {
        AVCodecContext *c = s->streams[i]->codec;
        AVCodec *codec = avcodec_find_decoder(c->codec_id);
        const char *codec_name = codec ? codec->name : "unknown";
        if (c->codec_type == CODEC_TYPE_VIDEO)
            fprintf(stderr, "  Stream #%d.%d: Video: %s, %dx%d\n", index, i, codec_name, c->width, c->height);
        else
            fprintf(stderr, "  Stream #%d.%d: Audio: %s, %d Hz, %d channels\n", index, i, codec_name,
                    c->sample_rate, c->channels);
    }
}

/* output */

int av_set_parameters(AVFormatContext *s, AVFormatParameters *ap)
{
    return s->oformat ? 0 : -1;
}

int av_write_header(AVFormatContext *s)
{
    if (!s->oformat || !s->pb.h)
        return -1;
    return s->oformat->write_header(s);
}

int av_write_frame(AVFormatContext *s, AVPacket *pkt)
{
    if (pkt->stream_index < 0 || pkt->stream_index >= s->nb_streams)
        return -1;
    return s->oformat->write_packet(s, pkt);
}

int av_write_trailer(AVFormatContext *s)
{
    int ret = s->oformat->write_trailer(s);
    free(s->priv_data);
    s->priv_data = NULL;
    return ret;
}
