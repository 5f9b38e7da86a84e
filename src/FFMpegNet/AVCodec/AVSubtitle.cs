/*
 * Read-only wrappers over a native subtitle and one of its rectangles, exposing position, size,
 * color count and timing. Both Dispose methods delete the native struct through Module1.delete and
 * then clear the pointer.
 */
using System;

namespace FFMpegNet.AVCodec
{
    public unsafe class AVSubtitleRect : IDisposable
    {
        /// <summary>
        /// A reference to the internal Subtitle in the unmanaged code
        /// </summary>
        internal global::AVSubtitleRect* _avSubtitleRect;

        /// <summary>
        /// Deletes without clearing the pointer, unlike Dispose.
        /// </summary>
        private void Delete()
        {
            Module1.delete(_avSubtitleRect);
        }

        /// <summary>
        /// Position and size come straight from the rectangle's x, y, w and h fields.
        /// </summary>
        public int GetX()
        {
            return _avSubtitleRect->x;
        }

        public int GetY()
        {
            return _avSubtitleRect->y;
        }

        public int GetW()
        {
            return _avSubtitleRect->w;
        }

        public int GetH()
        {
            return _avSubtitleRect->h;
        }

        public int GetNumberOfColors()
        {
            return _avSubtitleRect->nb_colors;
        }

        protected virtual void Dispose(bool disposeManagedAndUnmanaged)
        {
            if (disposeManagedAndUnmanaged)
            {
                // Clears the pointer, so a second Dispose deletes nothing.
                Module1.delete(_avSubtitleRect);
                _avSubtitleRect = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public unsafe class AVSubtitle : IDisposable
    {
        /// <summary>
        /// A reference to the internal Subtitle in the unmanaged code
        /// </summary>
        internal global::AVSubtitle* _avSubtitle;


        /// <summary>
        /// Deletes without clearing the pointer, unlike Dispose.
        /// </summary>
        private void Delete()
        {
            Module1.delete(_avSubtitle);
        }

        public long GetPts()
        {
            return _avSubtitle->pts;
        }

        /// <summary>
        /// Display times are read as stored in the struct; the library measures them in
        /// milliseconds relative to pts.
        /// </summary>
        public int GetStartDisplayTime()
        {
            return _avSubtitle->start_display_time;
        }

        public int GetEndDsplayTime()
        {
            return _avSubtitle->end_display_time;
        }

        /// <summary>
        /// Returns the same field as GetPts.
        /// </summary>
        public long GetPTS()
        {
            return _avSubtitle->pts;
        }

        protected virtual void Dispose(bool disposeManagedAndUnmanaged)
        {
            if (disposeManagedAndUnmanaged)
            {
                // Frees only the struct, not any rects it refers to.
                Module1.delete(_avSubtitle);
                _avSubtitle = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
