/* ffmpeg2007.h: the structs of the stand-in for libavformat/libavcodec 51 (stubs/ffmpeg-2007), laid out field for
 * field as src/Multimedia/FFmpeg/NativeStructs.cs declares them (x86_64 and arm64 alignment). Fields under
 * "stand-in's own" come after the last one C# reads; C# never allocates these structs, except URLProtocol. */
#ifndef FFMPEG2007_H
#define FFMPEG2007_H

#include <stdint.h>

#define AV_NOPTS_VALUE INT64_MIN
#define MAX_STREAMS 20

/* numbered as src/Multimedia/FFmpeg's CodecType, CodecId and FrameFormat */
enum { CODEC_TYPE_UNKNOWN = -1, CODEC_TYPE_VIDEO, CODEC_TYPE_AUDIO };
enum { CODEC_ID_NONE = 0, CODEC_ID_RAWVIDEO = 14, CODEC_ID_PCM_S16LE = 0x10000 };
enum { PIX_FMT_NONE = -1, PIX_FMT_YUV420P = 0, PIX_FMT_YUV422P = 4, PIX_FMT_YUV444P = 5, PIX_FMT_GRAY8 = 11 };
enum { URL_RDONLY, URL_WRONLY, URL_RDWR };

typedef struct AVRational { int num, den; } AVRational;

/* AVFrame begins as AVPicture does (AvFrame casts one to the other). */
typedef struct AVPicture {
    uint8_t *data[4];
    int linesize[4];
} AVPicture;

typedef struct AVFrame {
    uint8_t *data[4];
    int linesize[4];
    int64_t pts;
} AVFrame;

typedef struct AVCodec AVCodec;

typedef struct AVCodecContext {
    int bit_rate, channels, sample_rate, frame_size;
    int codec_type, codec_id;
    int width, height, pix_fmt;
    AVRational time_base;
    AVFrame *coded_frame;
    /* stand-in's own */
    const AVCodec *codec;
} AVCodecContext;

struct AVCodec {
    const char *name;
    int type, id;
    /* stand-in's own */
    int (*init)(AVCodecContext *c);
    int (*encode)(AVCodecContext *c, uint8_t *buf, int buf_size, const short *samples);
    int (*decode)(AVCodecContext *c, void *out, int *out_size, const uint8_t *buf, int buf_size);
    AVCodec *next;
};

typedef struct AVPacket {
    int64_t pts, dts, pos;
    uint8_t *data;
    int size, stream_index, flags, duration;
    void (*destruct)(struct AVPacket *pkt);
} AVPacket;

typedef struct AVStream {
    int index, id;
    AVCodecContext *codec;
    AVRational time_base;
    int64_t start_time, duration;
} AVStream;

typedef struct URLContext URLContext;

typedef struct URLProtocol {
    const char *name;
    int (*url_open)(URLContext *h, const char *filename, int flags);
    int (*url_read)(URLContext *h, unsigned char *buf, int size);
    int (*url_write)(URLContext *h, unsigned char *buf, int size);
    int64_t (*url_seek)(URLContext *h, int64_t pos, int whence);
    int (*url_close)(URLContext *h);
    struct URLProtocol *next;
} URLProtocol;

struct URLContext {
    URLProtocol *prot;
    int flags;
    int is_streamed;
    char filename[1]; /* allocated as long as the URL */
};

#define IO_BUFFER_SIZE 32768

/* C# only takes its address */
typedef struct ByteIOContext {
    URLContext *h;
    int eof_reached, error;
    /* reading: what was read of the source since the buffer last started over */
    unsigned char buffer[IO_BUFFER_SIZE];
    int buf_len, buf_pos; /* bytes in buffer; the next one to read */
    int64_t pos;          /* position in the source of buffer[buf_len] */
} ByteIOContext;

typedef struct AVOutputFormat AVOutputFormat;
typedef struct AVInputFormat AVInputFormat;

typedef struct AVFormatContext {
    char filename[1024];
    AVOutputFormat *oformat;
    AVStream **streams; /* MAX_STREAMS slots */
    ByteIOContext pb;
    /* stand-in's own */
    AVInputFormat *iformat;
    int nb_streams;
    void *priv_data;
} AVFormatContext;

struct AVOutputFormat {
    const char *name, *long_name, *mime_type, *extensions;
    int audio_codec, video_codec;
    /* stand-in's own */
    int (*write_header)(AVFormatContext *s);
    int (*write_packet)(AVFormatContext *s, AVPacket *pkt);
    int (*write_trailer)(AVFormatContext *s);
    AVOutputFormat *next;
};

struct AVInputFormat {
    const char *name;
    int (*read_probe)(const uint8_t *buf, int size);
    int (*read_header)(AVFormatContext *s);
    int (*read_packet)(AVFormatContext *s, AVPacket *pkt);
    AVInputFormat *next;
};

typedef struct AVFormatParameters AVFormatParameters;

/* shared between the two sources */
void avcodec_register_all(void);
AVCodecContext *avcodec_alloc_context(void);
AVCodec *avcodec_find_decoder(int id);
int av_new_packet(AVPacket *pkt, int size);

#endif
