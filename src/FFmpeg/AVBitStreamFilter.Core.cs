using System;
using System.Collections;

namespace FFmpeg
{
	#region AVBitStreamFilter
	public unsafe partial class AVBitStreamFilter
	{
		#region Internal Properties
		internal global::AVBitStreamFilter* av_ptr { get { return (global::AVBitStreamFilter*)m_pPointer; } }
		#endregion

		#region Helpers
		private static string sbytePtrTostringNUL(sbyte* p) { return p == null ? null : new string(p); }
		#endregion

		#region AVBitStreamFilters
		public partial class AVBitStreamFilters
		{
			private partial class AVBitStreamFilterEnumerator
			{
				/// <summary>
				/// Steps av_bsf_iterate; at the end the opaque state starts over.
				/// </summary>
				public virtual bool MoveNext()
				{
					void* opaque = (void*)m_pOpaque;
					global::AVBitStreamFilter* p = LibAVCodec.av_bsf_iterate(&opaque);
					m_pOpaque = (IntPtr)opaque;
					m_pCurrent = (p != null) ? new AVBitStreamFilter(p, null) : null;
					return p != null;
				}
			}
		}
		#endregion
	}
	#endregion

	#region AVBSFContext
	public unsafe partial class AVBSFContext
	{
		internal global::AVBSFContext* av_ptr { get { return (global::AVBSFContext*)m_pPointer; } }
	}
	#endregion

	#region AVBSFList
	public unsafe partial class AVBSFList
	{
		#region Constructors
		/// <summary>
		/// An empty list of bitstream filters (av_bsf_list_alloc), freed with the wrapper.
		/// </summary>
		public AVBSFList() : base(LibAVCodec.av_bsf_list_alloc(), null) { m_pFreep = &LibAVCodec.av_bsf_list_free; }
		#endregion

		#region AVBSFList Methods
		/// <summary>
		/// Appends the named filter with its options; an unknown name gives a negative result.
		/// </summary>
		public AVRESULT Append(string bsf_name, AVDictionary options)
		{
			sbyte* name = (sbyte*)AVBase.AllocString(bsf_name);
			try
			{
				void* p = (options != null) ? (void*)options._Pointer : null;
				int nRES = LibAVCodec.av_bsf_list_append2(m_pPointer, name, (options != null) ? &p : null);
				if (options != null) options.ChangePointer(p);
				return new AVRESULT(nRES);
			}
			finally { AVBase.FreeMemory((IntPtr)name); }
		}
		#endregion
	}
	#endregion

	#region AVPanScan
	public unsafe partial class AVPanScan
	{
		internal global::AVPanScan* av_ptr { get { return (global::AVPanScan*)m_pPointer; } }
		internal short GetPosition(int x, int y) { return av_ptr->position[x * 2 + y]; }
		internal void SetPosition(int x, int y, short value) { av_ptr->position[x * 2 + y] = value; }
	}
	#endregion

	#region AVCodecParser
	public unsafe partial class AVCodecParser
	{
		public partial class AVCodecParsers
		{
			private partial class Enumerator
			{
				/// <summary>
				/// Steps av_parser_iterate; at the end the opaque state starts over.
				/// </summary>
				public virtual bool MoveNext()
				{
					void* opaque = (void*)m_pOpaque;
					global::AVCodecParser* p = LibAVCodec.av_parser_iterate(&opaque);
					m_pOpaque = (IntPtr)opaque;
					m_pCurrent = (p != null) ? new AVCodecParser(p, null) : null;
					return p != null;
				}
			}
		}
	}
	#endregion

	#region AVIOProtocolEnum
	public partial class AVIOProtocolEnum
	{
		private unsafe partial class AVIOProtocolEnumerator
		{
			/// <summary>
			/// Steps avio_enum_protocols over the input or output protocols.
			/// </summary>
			public virtual bool MoveNext()
			{
				void* opaque = m_pOpaque;
				m_pCurrent = LibAVFormat.avio_enum_protocols(&opaque, m_bOutput ? 1 : 0);
				m_pOpaque = opaque;
				return m_pCurrent != null;
			}
		}
	}
	#endregion
}
