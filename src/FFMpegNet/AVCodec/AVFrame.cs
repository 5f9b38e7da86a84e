/*
 * Base wrapper for a native frame, shared by the audio and video frame types, with manual
 * reference counting. AddRef and Release move refCount. When Release drops it to zero or below on
 * a frame that owns its memory, the buffers are freed by a routine chosen by the frame's type
 * field, then the frame itself, and objCount goes down. Only the protected constructor used by
 * subclasses increments objCount, and only subclasses set manageMemory, so frames wrapped from an
 * existing pointer are never freed here. Dispose frees nothing and throws if references remain.
 */
using System;
using System.Runtime.ConstrainedExecution;

namespace FFMpegNet.AVCodec
{
    public unsafe class AVFrame : IDisposable
    {
        /// <summary>
        /// Static count of owned frames still alive: raised by the protected constructor and
        /// lowered when Release frees one.
        /// </summary>
        public static int objCount = 0;
        protected bool manageMemory = false;
        public int refCount = 0;



        public void AddRef()
        {
            refCount++;
        }

        /// <summary>
        /// A frame that starts with refCount 0 and is never AddRef'd is freed by its first Release,
        /// because --refCount gives -1. Type 0 frames came from avpicture_alloc and go back through
        /// avpicture_free, while type 1 frames hold malloc'd planes. Any other type returns without
        /// freeing anything.
        /// </summary>
        public void Release()
        {
            if (--refCount <= 0)
            {
                if (_avFrame != null && manageMemory)
                {
                    if (_avFrame->type == 0) Module1.avpicture_free((AVPicture*) _avFrame);
                    else if (_avFrame->type == 1)
                    {
                        // Walks the 8 data pointers, freeing and clearing each pointer and the
                        // matching linesize.
                        for (int i = 0; i < 8; i++)
                        {
                            var plane = _avFrame->data[i];
                            if (plane != null)
                            {
                                Module1.free(plane);
                                _avFrame->data[i] = null;
                                _avFrame->linesize[i] = 0;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Clearing _avFrame makes later Release calls skip the freeing block.
                    Module1.av_free(_avFrame);
                    _avFrame = null;
                    objCount--;
                }
            }
        }

        /// <summary>
        /// A reference to the internal AVFrame in the unmanaged code
        /// </summary>
        internal global::AVFrame* _avFrame;

        /// <summary>
        /// The type decides which free path Release takes, so it must match how the buffers were
        /// allocated.
        /// </summary>
        public void SetType(int type)
        {
            _avFrame->type = type;
        }


        /// <summary>
        /// Adopts an existing native frame without taking ownership: manageMemory stays false and
        /// objCount is not incremented.
        /// </summary>
        public AVFrame(global::AVFrame* _avFrame)
        {
            if (_avFrame == null)
            {
                throw new ArgumentNullException("Cannot create an AVFrame with a null reference");
            }
            this._avFrame = _avFrame;
        }

        protected AVFrame()
        {
            objCount++;
        }

        private void CheckReferences()
        {
            if (refCount > 0)
            {
                throw new Exception("Memory leak: You're disposing of an AVframe but references still exist");
            }
        }

        public long Pts
        {
            get { return _avFrame->pts; }
            set { _avFrame->pts = value; }
        }

        public bool KeyFrame
        {
            get { return _avFrame->key_frame != 0; }
        }

        /// <summary>
        /// line must be below 8, the number of data pointers in a frame.
        /// </summary>
        public int GetLineSize(int line)
        {
            if (line >= 8) //AV_NUM_DATA_POINTERS
            {
                throw new ArgumentException("line must be less than AV_NUM_DATA_POINTERS");
            }
            return _avFrame->linesize[line];
        }

        /// <summary>
        /// Obtains the total size of the picture. Use with CAUTION!
        /// </summary>
        public int Size
        {
            // Sums all 8 line sizes; a planar 2-channel audio frame with 2048-byte planes gives
            // 4096.
            get
            {
                int size = 0;
                for (int i = 0; i < 8; i++)
                    size += _avFrame->linesize[i];
                return size;
            }
        }

        public int CodedFrameNumber
        {
            get { return _avFrame->coded_picture_number; }
        }

        /// <summary>
        /// Frees no memory and only throws while references are still counted, so buffers go back
        /// through Release.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedAndUnmanaged)
        {
            if (disposeManagedAndUnmanaged)
            {
                if (refCount > 0)
                {
                    throw new Exception("Memory leak: You're disposing of an AVframe but references still exist");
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
