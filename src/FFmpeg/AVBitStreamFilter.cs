/*
 * Wraps a native bitstream filter, giving its name and a readable string, and enumerates the
 * available filters. Each read of Filters builds a new collection, and each GetEnumerator call
 * returns a new enumerator; both constructors register the codec library first. The enumerator
 * keeps an opaque iteration cursor and the current filter wrapper, and Current calls MoveNext by
 * itself while the cursor is still zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region AVBitStreamFilter
	public unsafe partial class AVBitStreamFilter : AVBase
	{
		#region Internal Constructors
		internal AVBitStreamFilter(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVBitStreamFilter Properties
		public string name { get { return sbytePtrTostringNUL(av_ptr->name); } }

		public static AVBitStreamFilters Filters { get { return new AVBitStreamFilters(); } }
		#endregion

		#region Methods
		public override string ToString()
		{
			// Falls back to the base text when there is no native pointer or when the name is null
			// or empty.
			if (m_pPointer != null)
			{
				string szValue = name;
				if (!string.IsNullOrEmpty(szValue))
					return "[ AVBitStreamFilter ] \"" + szValue + "\"";
			}
			return base.ToString();
		}
		#endregion

		#region AVBitStreamFilters
		public partial class AVBitStreamFilters : IEnumerable, IEnumerable<AVBitStreamFilter>
		{
			internal AVBitStreamFilters()
			{
				LibAVCodec.RegisterAll();
			}

			public IEnumerator GetEnumerator() { return new AVBitStreamFilterEnumerator(); }
			public virtual IEnumerator<AVBitStreamFilter> GetEnumeratorGeneric() { return new AVBitStreamFilterEnumerator(); }
			IEnumerator<AVBitStreamFilter> IEnumerable<AVBitStreamFilter>.GetEnumerator() { return GetEnumeratorGeneric(); }

			#region AVBitStreamFilterEnumerator
			private partial class AVBitStreamFilterEnumerator : IEnumerator, IEnumerator<AVBitStreamFilter>
			{
				#region Member Variables
				protected AVBitStreamFilter m_pCurrent;
				protected IntPtr m_pOpaque = IntPtr.Zero;
				#endregion

				#region Constructors
				public AVBitStreamFilterEnumerator()
				{
					LibAVCodec.RegisterAll();
				}
				#endregion

				#region AVBitStreamFilterEnumerator Properties
				public virtual AVBitStreamFilter Current
				{
					get
					{
						// A zero cursor means no step since construction or Reset, so the first
						// read of Current advances on its own.
						if (m_pOpaque == IntPtr.Zero)
							MoveNext();
						return m_pCurrent;
					}
				}
				/// <summary>
				/// Only the cursor is cleared; m_pCurrent keeps the last filter until the next
				/// step.
				/// </summary>
				public virtual void Reset() { m_pOpaque = IntPtr.Zero; }
				#endregion

				#region IEnumerator<> Properties
				object IEnumerator.Current { get { return Current; } }
				#endregion

				#region Dispose
				protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
				{
				}
				public void Dispose()
				{
					Dispose(true);
					GC.SuppressFinalize(this);
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
