/*
 * Defines the scaling-algorithm flags and a scaler that converts video frames between sizes and
 * pixel formats through a native swscale context. The constructor stores the source and
 * destination dimensions and formats for the read-only properties, rejects formats swscale cannot
 * read or write, and then builds the context. Scale hands both frames' plane pointers and line
 * strides to sws_scale. Dispose frees the context and sets the pointer to null, so calling it
 * again does nothing.
 */
using System;
using FFMpegNet.AVCodec;
using FFMpegNet.AVUtil;

namespace FFMpegNet.SwScale
{
    [Flags]
    public enum SWS_Flag
    {
        NONE = 0,
        FAST_BILINEAR = 1,
        BILINEAR = 2,
        BICUBIC = 4,
        X = 8,
        POINT = 0x10,
        AREA = 0x20,
        BICUBLIN = 0x40,
        GAUSS = 0x80,
        SINC = 0x100,
        LANCZOS = 0x200,
        SPLINE = 0x400
    }


    public unsafe class SwScaler:IDisposable
    {
        internal SwsContext* _swsContext;
        internal int sourceWidth;
        internal int sourceHeight;
        internal int destWidth;
        internal int destHeight;
        internal FFMpegNet.AVUtil.AVPixelFormat sourceFormat;
        internal FFMpegNet.AVUtil.AVPixelFormat destFormat;

        

        public SwScaler(int sourceWidth, int sourceHeight, FFMpegNet.AVUtil.AVPixelFormat sourceFormat, int destWidth, int destHeight, FFMpegNet.AVUtil.AVPixelFormat destFormat, FFMpegNet.SwScale.SWS_Flag flags)
        {
            this.sourceWidth = sourceWidth;
            this.sourceHeight = sourceHeight;
            this.destWidth = destWidth;
            this.destHeight = destHeight;
            this.sourceFormat = sourceFormat;
            this.destFormat = destFormat;

            // sws_isSupportedInput returns zero for a format it cannot read. The cast to the
            // native enum relies on both enums using the same numbers.
            if (swscale.sws_isSupportedInput((global::AVPixelFormat)sourceFormat) == 0)
                throw new ArgumentException("Cannot create scaler - wrong input format");

            if (swscale.sws_isSupportedOutput((global::AVPixelFormat)destFormat) == 0)
                throw new ArgumentException("Cannot create scaler - wrong output format");

            // The three nulls are the source filter, the destination filter and the extra
            // algorithm parameters.
            _swsContext = swscale.sws_getContext(sourceWidth, sourceHeight, (global::AVPixelFormat)sourceFormat, destWidth, destHeight, (global::AVPixelFormat)destFormat, (int)flags,null,null,null);
        }

        void free()
        {
            if (_swsContext != null)
            {
                swscale.sws_freeContext(_swsContext);
                _swsContext = null;
            }
        }

        public int Scale(FFMpegNet.AVCodec.AVFrame source, int srcSliceY, int srcSliceH, FFMpegNet.AVCodec.AVFrame dest)
        {
            // srcSliceY and srcSliceH pick which source rows to convert; for example, 0 and 480
            // cover a whole 480-row frame. The result is the number of output rows written, so a
            // frame of 480 rows scaled to 240 rows returns 240.
            return swscale.sws_scale(_swsContext, source._avFrame->data, source._avFrame->linesize, srcSliceY, srcSliceH, dest._avFrame->data, dest._avFrame->linesize);
        }

        public int SourceWidth
        {
            get 
            {
                return sourceWidth;
            }
        }

        public int SourceHeight
        {
            get
            {
                return sourceHeight;
            }
        }

        public int DestinationWidth
        {
            get
            {
                return destWidth;
            }
        }

        public int DestinationHeight
        {
            get
            {
                return destHeight;
            }
        }

        public FFMpegNet.AVUtil.AVPixelFormat SourceFormat
        {
            get
            {
                return sourceFormat;
            }
        }

        public FFMpegNet.AVUtil.AVPixelFormat DestinationFormat
        {
            get
            {
                return destFormat;
            }
        }



		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
                // The null check and the reset after freeing let Dispose run more than once
                // without freeing the context twice.
                if (_swsContext != null)
                {
                    swscale.sws_freeContext(_swsContext);
                    _swsContext = null;
                }
			}
		}
		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}
    }
}
