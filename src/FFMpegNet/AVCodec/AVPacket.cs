using System;

namespace FFMpegNet.AVCodec
{
    public unsafe class AVPacket : IDisposable
    {
        /// <summary>
        /// A reference to the internal AVPacket in the unmanaged code
        /// </summary>
        public global::AVPacket* _avPacket;

        /// <summary>
        /// Allocates an empty packet; Dispose frees it.
        /// </summary>
        public AVPacket()
        {
            _avPacket = (global::AVPacket*) Module1.malloc((uint) sizeof (global::AVPacket));
            *_avPacket = new global::AVPacket();
        }

        /// <summary>
        /// Frees the packet payload first, then the struct itself, and nulls the pointer so a
        /// second call does nothing.
        /// </summary>
        private void DeleteAVPacket()
        {
            if (_avPacket != null)
            {
                Module1.av_free_packet(_avPacket);
                Module1.delete(_avPacket);
                _avPacket = null;
            }
        }

        /// <summary>
        /// Frees the data buffer of the packet
        /// </summary>
        public void FreeData()
        {
            if (_avPacket != null)
            {
                var data = _avPacket->data;
                if (data != null)
                {
                    // Nulling data and size keeps a later av_free_packet from freeing the buffer a
                    // second time.
                    Module1.av_free(data);
                    _avPacket->data = null;
                    _avPacket->size = 0;
                }
            }
        }


        public AVPKTFLAG Flags
        {
            get { return (AVPKTFLAG) _avPacket->flags; }
            set { _avPacket->flags = (int) value; }
        }

        /// <summary>
        /// Allows the setting the data of the AVPacket with a referecen the an AVFrame
        /// </summary>
        /// <param name="frame"></param>
        public void SetData(AVFrame frame)
        {
            // Points the packet at the frame struct itself, not at its sample data. The frame must
            // outlive the packet; av_free_packet frees only an encoder's buffer, so it leaves the
            // frame alone.
            _avPacket->data = (byte*) frame._avFrame;
            _avPacket->size = sizeof (global::AVFrame);
        }

        public int Size
        {
            get { return _avPacket->size; }
            set { _avPacket->size = value; }
        }

        public int StreamIndex
        {
            get { return _avPacket->stream_index; }
            set { _avPacket->stream_index = value; }
        }

        public long Pts
        {
            get { return _avPacket->pts; }
            set { _avPacket->pts = value; }
        }

        public long Dts
        {
            get { return _avPacket->dts; }
            set { _avPacket->dts = value; }
        }

        protected virtual void Dispose(bool disposeManagedAndUnmanaged)
        {
            if (disposeManagedAndUnmanaged)
            {
                // Same steps as DeleteAVPacket; with no finalizer, native memory is released only
                // by calling Dispose.
                if (_avPacket != null)
                {
                    Module1.av_free_packet(_avPacket);
                    Module1.delete(_avPacket);
                    _avPacket = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
