using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	public unsafe partial class AVDictionaryEntry
	{
		#region Properties
		public string value
		{
			get
			{
				var ptr = ((AVDictionaryEntryUnmanaged*)m_pPointer)->value;
				if (null == ptr)
					return null;
				return new String(ptr);
			}
		}
		#endregion
	}

	public unsafe partial class AVDictionary
	{
		#region Constructor
		/// <summary>
		/// An empty dictionary: FFmpeg creates the native one with the first entry. The wrapper
		/// frees it.
		/// </summary>
		public AVDictionary()
			: base(null, null)
		{
			m_pFreep = &av_dict_free;
		}

		/// <summary>
		/// A copy of the entries of _source, made with the given flags.
		/// </summary>
		public AVDictionary(AVDictionary _source, AVDictFlags flags)
			: this()
		{
			void* p = null;
			av_dict_copy(&p, (AVDictionaryUnmanaged*)_source.m_pPointer, (int)flags);
			ChangePointer(p);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets, replaces or (with a null value) removes the entry; av_dict_set may move the
		/// native dictionary, so the wrapper takes its new address.
		/// </summary>
		public AVRESULT SetValue(string key, string value, AVDictFlags flags)
		{
			sbyte* key2 = (sbyte*)AVBase.AllocString(key);
			sbyte* value2 = (sbyte*)AVBase.AllocString(value);
			try
			{
				void* p = m_pPointer;
				int nRES = av_dict_set(&p, key2, value2, (int)flags);
				ChangePointer(p);
				return new AVRESULT(nRES);
			}
			finally
			{
				AVBase.FreeMemory((IntPtr)key2);
				AVBase.FreeMemory((IntPtr)value2);
			}
		}
		#endregion

		#region Native
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern int av_dict_count(AVDictionaryUnmanaged* m);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern AVDictionaryEntryUnmanaged* av_dict_get(AVDictionaryUnmanaged* m, sbyte* key, AVDictionaryEntryUnmanaged* prev, int flags);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern int av_dict_set(void** pm, sbyte* key, sbyte* value, int flags);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern int av_dict_copy(void** dst, AVDictionaryUnmanaged* src, int flags);
		[DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
		private static extern void av_dict_free(void** m);
		#endregion

		#region AVDictionaryEnumerator class
		private partial class AVDictionaryEnumerator
		{
			/// <summary>
			/// Walks every entry in order: an empty key with IGNORE_SUFFIX matches each one.
			/// </summary>
			public virtual bool MoveNext()
			{
				sbyte empty = 0;
				m_pEntry = av_dict_get((AVDictionaryUnmanaged*)m_pDictionary.m_pPointer, &empty, (AVDictionaryEntryUnmanaged*)m_pEntry, (int)AVDictFlags.IGNORE_SUFFIX);
				return m_pEntry != null;
			}
		}
		#endregion

		#region AVKeys class
		public partial class AVKeys
		{
			internal AVKeys(AVDictionary _dictionary) : base(_dictionary) { }
		}
		#endregion

		#region AVValues class
		public partial class AVValues
		{
			internal AVValues(AVDictionary _dictionary) : base(_dictionary) { }
		}
		#endregion
	}
}
