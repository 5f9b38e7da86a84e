/*
 * Exposes libavformat's version, build configuration, license and network setup as static members,
 * and enumerates the names of I/O protocols for input or for output. The protocol collection
 * registers the format library when it is built and remembers the direction. Each enumerator
 * starts with a null cursor and no current name. Current steps once by itself when nothing is
 * current, then turns the native string into a managed one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	#region LibAVFormat
	public partial class LibAVFormat
	{
		#region Static Constructor
		private static bool m_bRegistered = false;
		#endregion
		private LibAVFormat() { }

		#region LibAVFormat Core
		/**
		* Return the LIBAVFORMAT_VERSION_INT constant.
		*/
		public static uint Version { get { return LibAVFormat.avformat_version(); } }

		/**
		* Return the libavformat build-time configuration.
		*/
		public static string Configuration { get { return LibAVFormat.avformat_configuration(); } }

		/**
		* Return the libavformat license.
		*/
		public static string License { get { return LibAVFormat.avformat_license(); } }
		#endregion

		#region Static LibAVFormat Network Methods
		/**
		* Do global initialization of network libraries.
		*/
		public static int NetworkInit() { return LibAVFormat.avformat_network_init(); }
		/**
		* Undo the initialization done by avformat_network_init.
		*/
		public static int NetworkDeinit() { return LibAVFormat.avformat_network_deinit(); }
		#endregion
	}
	#endregion

	#region AVIOProtocolEnum
	public partial class AVIOProtocolEnum : IEnumerable, IEnumerable<string>
	{
		private bool m_bOutput;

		internal AVIOProtocolEnum([MarshalAs(UnmanagedType.U1)] bool _output)
		{
			m_bOutput = _output;
			LibAVFormat.RegisterAll();
		}

		public IEnumerator GetEnumerator() { return new AVIOProtocolEnumerator(m_bOutput); }
		public virtual IEnumerator<string> GetEnumeratorGeneric() { return new AVIOProtocolEnumerator(m_bOutput); }
		IEnumerator<string> IEnumerable<string>.GetEnumerator() { return GetEnumeratorGeneric(); }

		#region AVIOProtocolEnumerator
		private unsafe partial class AVIOProtocolEnumerator : IEnumerator, IEnumerator<string>
		{
			protected void* m_pOpaque;
			protected void* m_pCurrent;
			protected bool m_bOutput;

			public AVIOProtocolEnumerator([MarshalAs(UnmanagedType.U1)] bool _output)
			{
				m_pOpaque = null;
				m_pCurrent = null;
				m_bOutput = _output;
			}

			#region AVIOProtocolEnumerator Properties
			public virtual string Current
			{
				get
				{
					// With nothing current, one step is tried; if no protocol is left, Current
					// returns null instead of throwing.
					if (m_pCurrent == null && !MoveNext())
						return null;
					// The name is copied from the native NUL-terminated string on every read, so
					// each read returns a new string instance.
					return (m_pCurrent != null) ? new string((sbyte*)m_pCurrent) : null;
				}
			}
			/// <summary>
			/// Clears both the cursor and the current name, so Current does not return the old name
			/// after a reset.
			/// </summary>
			public virtual void Reset()
			{
				m_pOpaque = null;
				m_pCurrent = null;
			}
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
