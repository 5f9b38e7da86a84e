using System.Linq;

namespace FFMpegNet.AVUtil
{
    /// <summary>
    /// Each value is cast directly to the native pixel format, so every number must equal the
    /// native one for the linked libraries.
    /// </summary>
    public enum AVPixelFormat 
    {
        
        #region FFMpegNet...
        /// <summary>
        /// NONE is -1 and is not a valid format; it is rejected as input or output by the scaler
        /// checks.
        /// </summary>
        NONE = -1,

        /// <summary>
        /// Planar 4:2:0 example: a 640x480 frame has a 640x480 Y plane and two 320x240 chroma
        /// planes, 460800 bytes in all.
        /// </summary>
        YUV420P=0,   ///< Planar YUV 4:2:0 (1 Cr & Cb sample per 2x2 Y samples)
        YUYV422=1,   ///< Packed YUV 4:2:2, 16bpp, Y0 Cb Y1 Cr
        /// <summary>
        /// Packed 24bpp example: one 640-pixel row takes 640*3 = 1920 bytes.
        /// </summary>
        RGB24=2,     ///< Packed RGB 8:8:8, 24bpp, RGBRGB...
        BGR24=3,     ///< Packed RGB 8:8:8, 24bpp, BGRBGR...
        YUV422P=4,   ///< Planar YUV 4:2:2 (1 Cr & Cb sample per 2x1 Y samples)
        YUV444P=5,   ///< Planar YUV 4:4:4 (1 Cr & Cb sample per 1x1 Y samples)
        YUV410P=6,   ///< Planar YUV 4:1:0 (1 Cr & Cb sample per 4x4 Y samples)
        YUV411P=7,   ///< Planar YUV 4:1:1 (1 Cr & Cb sample per 4x1 Y samples)
        GRAY8=8,     ///<        Y        ,  8bpp
        /// <summary>
        /// MONOWHITE and MONOBLACK hold the same bits with opposite meaning of 0 and 1.
        /// </summary>
        MONOWHITE=9, ///<        Y        ,  1bpp, 0 is white, 1 is black
        MONOBLACK=10,        ///<        Y        ,  1bpp, 0 is black, 1 is white
        PAL8=11,     ///< 8 bit with PIX_FMT_RGB32 palette
        YUVJ420P=12, ///< Planar YUV 4:2:0 full scale (jpeg)
        YUVJ422P=13, ///< Planar YUV 4:2:2 full scale (jpeg)
        YUVJ444P=14, ///< Planar YUV 4:4:4 full scale (jpeg)
        /// <summary>
        /// Hardware formats such as this one carry a driver structure in data[0], not pixels, so
        /// they cannot be scaled like image data.
        /// </summary>
        XVMC_MPEG2_MC=15,///< XVideo Motion Acceleration via common packet passing
        XVMC_MPEG2_IDCT=16,
        UYVY422=17,   ///< Packed YUV 4:2:2, 16bpp, Cb Y0 Cr Y1
        UYYVYY411=18, ///< Packed YUV 4:1:1, 12bpp, Cb Y0 Y1 Cr Y2 Y3
        BGR8=19,      ///< Packed RGB 3:3:2,  8bpp, (msb)2B 3G 3R(lsb)
        BGR4=20,      ///< Packed RGB 1:2:1,  4bpp, (msb)1B 2G 1R(lsb)
        BGR4_BYTE=21,
        RGB8=22,      ///< Packed RGB 3:3:2,  8bpp, (msb)2R 3G 3B(lsb)
        RGB4=23,      ///< Packed RGB 1:2:1,  4bpp, (msb)1R 2G 1B(lsb)
        RGB4_BYTE=24,
        NV12=25,       ///< Planar YUV 4:2:0, 1 plane for Y and 1 plane for the interleaved UV components
        NV21=26,
        /// <summary>
        /// The 32bpp packed formats differ only in byte order; ARGB, RGBA, ABGR and BGRA are not
        /// interchangeable.
        /// </summary>
        ARGB=27,      ///< packed ARGB 8:8:8:8, 32bpp, ARGB
        RGBA=28,      ///< packed RGBA 8:8:8:8, 32bpp, RGBA
        ABGR=29,      ///< packed ABGR 8:8:8:8, 32bpp, ABGR
        BGRA=30,      ///< packed BGRA 8:8:8:8, 32bpp, BGRA
        /// <summary>
        /// BE and LE pairs store the same samples with opposite byte order and must be picked to
        /// match the buffer.
        /// </summary>
        GRAY16BE=31,  ///<        Y        , 16bpp, big-endian
        GRAY16LE=32,  ///<        Y        , 16bpp, little-endian
        YUV440P=33,   ///< Planar YUV 4:4:0 (1 Cr & Cb sample per 1x2 Y samples)
        YUVJ440P=34,  ///< Planar YUV 4:4:0 full scale (jpeg)
        YUVA420P=35,  ///< Planar YUV 4:2:0, 20bpp, (1 Cr & Cb sample per 2x2 Y & A samples)
        VDPAU_H264=36,///< H.264 HW decoding with VDPAU, data[0] contains a vdpau_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        VDPAU_MPEG1=37,///< MPEG-1 HW decoding with VDPAU, data[0] contains a vdpau_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        VDPAU_MPEG2=38,///< MPEG-2 HW decoding with VDPAU, data[0] contains a vdpau_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        VDPAU_WMV3=39, ///< WMV3 HW decoding with VDPAU, data[0] contains a vdpau_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        VDPAU_VC1=40, ///< VC-1 HW decoding with VDPAU, data[0] contains a vdpau_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        RGB48BE=41,   ///< packed RGB 16:16:16, 48bpp, 16R, 16G, 16B, big-endian
        RGB48LE=42,       
        RGB565BE=43,  ///< packed RGB 5:6:5, 16bpp, (msb)   5R 6G 5B(lsb), big-endian
        RGB565LE=44,  ///< packed RGB 5:6:5, 16bpp, (msb)   5R 6G 5B(lsb), little-endian
        RGB555BE=45,  ///< packed RGB 5:5:5, 16bpp, (msb)1A 5R 5G 5B(lsb), big-endian, most significant bit to 0
        RGB555LE=46,  ///< packed RGB 5:5:5, 16bpp, (msb)1A 5R 5G 5B(lsb), little-endian, most significant bit to 0
        BGR565BE=47,  ///< packed BGR 5:6:5, 16bpp, (msb)   5B 6G 5R(lsb), big-endian
        BGR565LE=48,  ///< packed BGR 5:6:5, 16bpp, (msb)   5B 6G 5R(lsb), little-endian
        BGR555BE=49,  ///< packed BGR 5:5:5, 16bpp, (msb)1A 5B 5G 5R(lsb), big-endian, most significant bit to 1
        BGR555LE=50,  ///< packed BGR 5:5:5, 16bpp, (msb)1A 5B 5G 5R(lsb), little-endian, most significant bit to 1
        VAAPI_MOCO=51,///< HW acceleration through VA API at macro block level for MPEG-2 and WMV3, data[0] contains a vaapi_render_state struct which contains macroblocks as well as various fields extracted from headers
        VAAPI_IDCT=52, ///< HW acceleration through VA API at IDCT (Inverse Discrete Cosine Transform) level for MPEG-2 and WMV3, data[0] contains a vaapi_render_state struct which contains fields extracted from headers
        VAAPI_VLD=53,  ///< HW decoding through VA API, Picture.data[0] contains a vaapi_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        /// <summary>
        /// 16-bit planar example: 4:2:0 at 16 bits gives 16 + 2*16/4 = 24 bits per pixel.
        /// </summary>
        YUV420P16LE=54,  ///< Planar YUV 4:2:0, 24bpp, (1 Cr & Cb sample per 2x2 Y samples), little-endian
        YUV420P16BE=55, ///< Planar YUV 4:2:0, 24bpp, (1 Cr & Cb sample per 2x2 Y samples), big-endian
        YUV422P16LE=56, ///< Planar YUV 4:2:2, 32bpp, (1 Cr & Cb sample per 2x1 Y samples), little-endian
        YUV422P16BE=57, ///< Planar YUV 4:2:2, 32bpp, (1 Cr & Cb sample per 2x1 Y samples), big-endian
        YUV444P16LE=58, ///< Planar YUV 4:4:4, 48bpp, (1 Cr & Cb sample per 1x1 Y samples), little-endian
        YUV444P16BE=59, ///< Planar YUV 4:4:4, 48bpp, (1 Cr & Cb sample per 1x1 Y samples), big-endian
        VDPAU_MPEG4=60,  ///< MPEG4 HW decoding with VDPAU, data[0] contains a vdpau_render_state struct which contains the bitstream of the slices as well as various fields extracted from headers
        DXVA2_VLD=61,    ///< HW decoding through DXVA2, Picture.data[0] contains a LPDIRECT3DSURFACE9 pointer
        RGB444BE=62,  ///< packed RGB 4:4:4, 16bpp, (msb)4A 4R 4G 4B(lsb), big-endian, most significant bits to 0
        RGB444LE=63,  ///< packed RGB 4:4:4, 16bpp, (msb)4A 4R 4G 4B(lsb), little-endian, most significant bits to 0
        BGR444BE=64,  ///< packed BGR 4:4:4, 16bpp, (msb)4A 4B 4G 4R(lsb), big-endian, most significant bits to 1
        BGR444LE=65,  ///< packed BGR 4:4:4, 16bpp, (msb)4A 4B 4G 4R(lsb), little-endian, most significant bits to 1
        Y400A=66,     ///< 8bit gray, 8bit alpha
        /// <summary>
        /// The native count can change between library versions, so this number is only right for
        /// the matching build.
        /// </summary>
        NB=67,        ///< number of pixel formats, DO NOT USE THIS if you want to link with shared libav* because the number of formats might differ between versions
        
        #endregion   
        }
}
