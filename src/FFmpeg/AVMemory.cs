using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace FFmpeg
{
    /// <summary>
    /// This class is used by Objects to allocate and de-allocate memory that will be
    /// inter-passed to C++ code.
    /// 
    /// C# garbage collection has a nasty habit of calling an objects deconstructor as soon as
    /// no more C# references exist to that object.  If on the other hand the C++ code still has an
    /// object of one of these allocated bytes then this can cause a nasty AccessViolationException.
    /// 
    /// Thus all of this protection code is here to ensure that whenever a C# object is created
    /// that has some bytes tied to it that are allocated that will be passed into C++ code then
    /// the bytes aren't de-allocated until ALL object of this type are de-allocated.
    /// </summary>
    public class AVMemory : IDisposable
    {
        #region Constructors
        /// <summary>
        /// Every instance of any subclass adds one to a count shared across all types, and the
        /// shared memory stays in place while that count is above zero.
        /// </summary>
        protected AVMemory()
        {
            // The count changes only under the lock of the memory list, so objects built on
            // several threads at once keep it right.
            lock(m_AllocatedMemory)
                ++s_MemoryReference;
        }
        #endregion

        #region Helper Functions
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        static extern void av_free(IntPtr ptr);

        void DeAllocateMemory()
        {

        }
        /// <summary>
        /// The count is static and shared, so freeing depends on every live wrapper of every type
        /// having released its reference.
        /// </summary>
        void DecMemoryReference()
        {
            // The static list is used as the lock object, so other code that adds pointers
            // needs to lock the same list; the count is tested under it too, so no constructor
            // on another thread slips in between.
            lock(m_AllocatedMemory)
            {
                // If no more references then we can clean up all memory
                if(--s_MemoryReference == 0)
                {
                    while(m_AllocatedMemory.Count > 0)
                    {
                        // Items are taken from the front one at a time until the list is empty, so
                        // each pointer is freed only once.
                        IntPtr ptr = m_AllocatedMemory[0];
                        // A zero pointer is still removed from the list but is not passed to
                        // av_free.
                        if(ptr != IntPtr.Zero)
                            av_free(ptr);
                        m_AllocatedMemory.RemoveAt(0);
                    }
                }
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Free memory correctly should no more references to it exist.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
            // The reference count is released only on the false path, so a call of Dispose(true)
            // leaves the count unchanged.
            if(!disposing)
            {
                DecMemoryReference();
            }
        }

        /// <summary>
        /// This template version of the Dispose Pattern doesn't need to be
        /// overridden
        /// </summary>
        public void Dispose()
        {
            // Passing true here makes the base class skip DecMemoryReference.
            Dispose(true);
            // This stops the finalizer from running later for this object.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Variables
        /// <summary>
        /// The count is static and protected, so subclasses share it and can change it directly.
        /// </summary>
        protected static long s_MemoryReference = 0;
        /// <summary>
        /// The list holds native pointers that are freed with av_free, so it needs to contain only
        /// memory that av_free can free.
        /// </summary>
        protected static List<IntPtr> m_AllocatedMemory = new List<IntPtr>();
        #endregion

    }
}
