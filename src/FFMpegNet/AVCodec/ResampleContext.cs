/*
 * Owns a native audio resampling context created from output and input rates and filter settings,
 * and closes it on Dispose.
 */
using System;

namespace FFMpegNet.AVCodec
{
    public unsafe class ResampleContext : IDisposable
    {
        internal AVResampleContext* _resampleContext;

        public ResampleContext(int outputRate, int inputRate, int filterLength,
            int log2PhaseCount, int linear, double cutoff)
        {
            _resampleContext = Module1.av_resample_init(
                outputRate, inputRate, filterLength, log2PhaseCount, linear, cutoff);
        }

        /// <summary>
        /// Closes without clearing the pointer; Dispose is the path that also resets it.
        /// </summary>
        private void Delete()
        {
            if (_resampleContext != null)
            {
                Module1.av_resample_close(_resampleContext);
            }
        }

        /// <summary>
        /// Clears the pointer after closing, so a second Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedAndUnmanaged)
        {
            if (disposeManagedAndUnmanaged)
            {
                if (_resampleContext != null)
                {
                    Module1.av_resample_close(_resampleContext);
                    _resampleContext = null;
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
