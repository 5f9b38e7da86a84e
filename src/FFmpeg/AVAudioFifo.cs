/*
 * Wraps a native audio FIFO whose pointer sits in m_pPointer, and forwards each member to an
 * av_audio_fifo_* call on it after casting that pointer. Size and Space ask the native FIFO on
 * every access, so nothing is cached on the managed side. The Write overloads turn frames and
 * buffer arrays into an AVPtrArray with ToPtrArray and then share one pointer-level overload. Read
 * and Write pass the native result straight back to the caller.
 */
using System;


namespace FFmpeg
{
	public unsafe partial class AVAudioFifo : AVBase
	{
		public int Size
		{
			get 
			{
				// Queried from the native FIFO on each get, so it reflects every earlier Write,
				// Read, Drain or Reset.
				Int32 Value = av_audio_fifo_size((AVAudioFifoUnmanaged*)m_pPointer);

				return Value;
			}
		}

		public int Space
		{
			get 
			{
				Int32 Value = av_audio_fifo_space((AVAudioFifoUnmanaged*)m_pPointer);
				
				return Value;
			}

		}

        /// <summary>
        /// Only the native return code is wrapped in an AVRESULT; no managed field changes, so Size
        /// and Space pick up the new capacity on their next call.
        /// </summary>
        public AVRESULT Realloc(int nb_samples)
        {
            int averesult_0 = AVLib.av_audio_fifo_realloc((AVAudioFifoUnmanaged*)this.m_pPointer, nb_samples);
            AVRESULT avresult = new AVRESULT(averesult_0);
            return avresult;
        }
        public void Reset()
        {
            AVLib.av_audio_fifo_reset((AVAudioFifoUnmanaged*)this.m_pPointer);
        }

        public AVRESULT Drain(int nb_samples)
        {
            // The sample count goes to the native call unchanged, and its result code is wrapped
            // the same way as in Realloc.
            Int32 Return  = av_audio_fifo_drain((AVAudioFifoUnmanaged*)m_pPointer, nb_samples);

            AVRESULT Value = new AVRESULT(Return);

            return Value;
        }

		public int Write(AVFrame frame)
		{
            // Uses the frame's own nb_samples, so the whole frame is offered to the FIFO in a
            // single call.
            var value = this.Write(frame.data.ToPtrArray(), frame.nb_samples);

			return value;
		}

        public int Write(AVFrame frame, int nb_samples)
        {
            return Write(frame.data.ToPtrArray(), nb_samples);
        }

		public int Write(AVBufferArray data, int nb_samples)
        {
            var intPtrs = data.ToPtrArray();

            var value = this.Write(intPtrs, nb_samples);

			return value;
		}

		public int Write(AVPtrArray data, int nb_samples)
		{
            // The cast to AVBase reaches _Pointer, and the array's native block is then treated as
            // the list of per-plane data pointers that the FIFO copies from.
            var intPtr = ((AVBase)data)._Pointer;
            var ptr = intPtr.ToPointer();
            var list = (void**)ptr;

            var value = 
                av_audio_fifo_write(
                    (AVAudioFifoUnmanaged*)m_pPointer, 
                    list, 
                    nb_samples);

            return value;
		}

        #region Read

        public int Read(AVFrame frame)
        {
            return this.Read(frame.data, frame.nb_samples);
        }

        public int Read(AVFrame frame, int nb_samples)
        {
            return this.Read(frame.data, nb_samples);
        }

        public int Read(AVPtrArray data, int nb_samples)
		{
            // This mirrors the Write path: the array's native block becomes the void** plane list
            // that the FIFO fills with up to nb_samples samples.
            var intPtr = ((AVBase)data)._Pointer;
            var ptr = intPtr.ToPointer();
            var list = (void**)ptr;

            var value = 
                av_audio_fifo_read(
                    (AVAudioFifoUnmanaged*)m_pPointer, 
                    list, 
                    nb_samples);

            return value;
		}

        #endregion
	}
}
