/*
 * Static gateway to native logging that cannot be instantiated. The log overloads marshal text
 * into a temporary native string and pass a context pointer, or zero when none is given. Level and
 * Flags read and write the global native settings. The Callback getter reads the stored delegate
 * under a lock. The file also holds AVMotionVector, which either allocates its own native
 * structure or wraps a borrowed one.
 */
using System;
using System.Threading;

namespace FFmpeg
{
    public partial class AVLog
	{
		#region Constructor 

		private AVLog()
		{
		}

		#endregion
		#region Static Methods

		public static AVLogLevel LOG_C(int x)
		{
			// Shifts the value into the bits above the low byte; for example, 3 becomes 768.
			return (AVLogLevel)(x << 8);
		}

		public static unsafe void log(IntPtr avcl, AVLogLevel level, string text)
		{
			// Null or empty text is dropped without any native call.
			if (!string.IsNullOrEmpty(text))
			{
				sbyte* text_sb = null;

				try
				{
					text_sb = (sbyte *)AVBase.AllocString(text).ToPointer();

					av_log(avcl.ToPointer(), (int)level, text_sb);
				}
				finally
				{
					// Frees the native copy even if av_log throws.
					AVBase.FreeMemory((IntPtr)text_sb);
				}
			}
		}

		public static void log(AVBase avcl, AVLogLevel level, string text)
		{
			// A null object sends a zero context pointer, the same as the overload without a
			// context.
			log(((avcl != null) ? (avcl._Pointer) : ((IntPtr)0)), level, text);
		}

		public static void log(AVLogLevel level, string text)
		{
			AVLog.log(IntPtr.Zero, level, text);
		}

		public static unsafe string default_item_name(AVBase avcl)
		{
			// A null object is turned into a zero pointer before the native call.
			return new string(AVLog.av_default_item_name(((avcl != null) ? (avcl._Pointer) : ((IntPtr)0)).ToPointer()));
		}

		public static unsafe string default_item_name(IntPtr avcl)
		{
			return new string(AVLog.av_default_item_name(avcl.ToPointer()));
		}

		public static unsafe AVClassCategory default_get_category(AVBase ptr)
		{
            // default(IntPtr) is zero, so a null object sends a null pointer, as in
            // default_item_name.
            return (AVClassCategory)av_default_get_category(((ptr != null) ? ptr._Pointer : default(IntPtr)).ToPointer());
		}

		public static unsafe AVClassCategory default_get_category(IntPtr ptr)
		{
			return (AVClassCategory)AVLog.av_default_get_category(ptr.ToPointer());
		}

		#endregion

        #region Static Property

        // Get/Set logging level.
		public static AVLogLevel Level
        {
            get
            {
                return (AVLogLevel)Module1.av_log_get_level();
            }
            set
            {
                Module1.av_log_set_level((int)value);
            }
        }

        // Get/Set flags.
        public static AVLogFlags Flags
        {
            get
            {
                return (AVLogFlags)Module1.av_log_get_flags();
            }
            set
            {
                Module1.av_log_set_flags((int)value);
            }
        }

        /// <summary>
        /// Guards s_pCallback, so readers never see a half-finished update made by a thread that
        /// holds the same lock.
        /// </summary>
        private static object s_csCallbackLock = new object();

        private static AVLogCallback s_pCallback = null;

        // Callback.
        public static AVLogCallback Callback
        {
            get
            {
                // The Enter and Exit pair in try/finally releases the lock even if the read
                // throws.
                Monitor.Enter(AVLog.s_csCallbackLock);

                AVLogCallback result;

                try
                {
                    result = s_pCallback;
                }
                finally
                {
                    Monitor.Exit(AVLog.s_csCallbackLock);
                }

                return result;
            }
        }

        #endregion
	}
}

namespace FFmpeg
{
	public unsafe class AVMotionVector : AVBase
	{
		#region Constructor

		/// <summary>
		/// Allocates a native block of _StructureSize bytes that this wrapper owns. If the
		/// allocation throws, the finally disposes the half-built object before the exception
		/// propagates.
		/// </summary>
		public AVMotionVector() 
			: base(null, null)
		{
			bool bVALID = false;

			try
			{
				this.AllocPointer(this._StructureSize);

				bVALID = true;
			}
			finally
			{
				if (!bVALID)
				{
					this.Dispose(true);
				}
			}
		}

		internal AVMotionVector(void* _pointer, AVBase _parent)
			: base(_pointer, _parent)
		{
		}

		#endregion
		#region Property

		public int source
		{
			get 
			{
				AVMotionVectorUnmanaged* unmanaged_avmotionvector = ((AVMotionVectorUnmanaged *)m_pPointer);
				
				// Both accessors throw when no native structure is attached, instead of
				// dereferencing null.
				if (unmanaged_avmotionvector == null)
				{
					throw new NullReferenceException();
				}
				
				return unmanaged_avmotionvector->source;
			}
			set
			{
				AVMotionVectorUnmanaged* unmanaged_avmotionvector = ((AVMotionVectorUnmanaged *)m_pPointer);
				
				if (unmanaged_avmotionvector == null)
				{
					throw new NullReferenceException();
				}
				
				unmanaged_avmotionvector->source = value;
			}
		}

		#endregion

		#region AVBase Members

		public override int _StructureSize { get { return 40; } }

		#endregion
	}
}
