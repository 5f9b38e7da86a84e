/*
 * Wraps a native codec parser and enumerates the available parsers. Reading Parsers builds a new
 * collection each time, and each GetEnumerator call returns a new Enumerator; both constructors
 * register the codec library first. The enumerator keeps an opaque cursor and the current parser
 * wrapper, and Current calls MoveNext by itself while the cursor is still zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region AVCodecParser
	public unsafe partial class AVCodecParser : AVBase
	{
		#region Internal Constructors
		internal AVCodecParser(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVCodecParsers Properties
		// Properties
		public static AVCodecParsers Parsers { get { return new AVCodecParsers(); } }
		#endregion

		#region AVCodecParsers
		public partial class AVCodecParsers : IEnumerable, IEnumerable<AVCodecParser>
		{
			#region Constructors
			internal AVCodecParsers()
			{
				LibAVCodec.RegisterAll();
			}
			#endregion

			#region AVCodecParsers Methods
			public IEnumerator GetEnumerator() { return new Enumerator(); }
			public virtual IEnumerator<AVCodecParser> GetEnumeratorGeneric() { return new Enumerator(); }
			IEnumerator<AVCodecParser> IEnumerable<AVCodecParser>.GetEnumerator() { return GetEnumeratorGeneric(); }
			#endregion

			#region Enumerator
			private partial class Enumerator : IEnumerator, IEnumerator<AVCodecParser>
			{
				#region Member Variables
				protected AVCodecParser m_pCurrent;
				protected IntPtr m_pOpaque = IntPtr.Zero;
				#endregion

				#region Constructors
				public Enumerator()
				{
					LibAVCodec.RegisterAll();
				}
				#endregion

				#region Enumerator Properties
				public virtual AVCodecParser Current
				{
					get
					{
						// A zero cursor means no step since construction or Reset.
						if (m_pOpaque == IntPtr.Zero)
							MoveNext();
						return m_pCurrent;
					}
				}
				/// <summary>
				/// Only the cursor is cleared; m_pCurrent keeps the last parser until the next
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
