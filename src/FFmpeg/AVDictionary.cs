/*
 * Presents a native dictionary as a managed collection that can be indexed by key or by position.
 * Position-based access walks the enumerator from the start, so GetKey(i) costs i + 1 steps and
 * IndexOf grows with the square of the count. Writes through the indexers go to SetValue with no
 * flags. Keys and Values are views that resolve each item by position through the dictionary on
 * demand. Entry wrappers are built by AVBase.CreateDictionaryEntry with the dictionary as parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Reflection;

namespace FFmpeg
{
	public unsafe partial class AVDictionaryEntry : AVBase
	{
		#region Constructor

		internal AVDictionaryEntry(void* _pointer, AVBase parent)
			: base(_pointer, parent)
		{
		}

		internal AVDictionaryEntry(void* _pointer) 
			: base(_pointer, null)
		{
		}
		#endregion

		#region Properties

		public string key
		{
			get 
			{
                // A null native key pointer gives null; otherwise the zero-terminated native text
                // becomes a new managed string.
                var ptr = ((AVDictionaryEntryUnmanaged*)m_pPointer)->key;

				if (null == ptr)
					return null;

				return new String(ptr);
			}
		}

		#endregion
	}
}

namespace FFmpeg
{
	public unsafe partial class AVDictionary : AVBase, ICloneable, IEnumerable, IEnumerable<AVDictionaryEntry>
	{
		#region Constructor

		internal AVDictionary(void* _pointer, AVBase _parent)
			: base(_pointer, _parent)
		{
		}

		#endregion

		#region Property

		public int Count
		{
			get 
			{
				// Read from the native dictionary on each call, so the count follows later inserts
				// and removals.
				return av_dict_count((AVDictionaryUnmanaged*)m_pPointer);
			}
		}

		public string this[string index]
		{
			get 
			{
				return this.GetValue(index);
			}
			set
			{
				this.SetValue(index, value, AVDictFlags.NONE);
			}
		}

		public string this[int index]
		{
			get 
			{
				// Resolves the key by position and then searches again by key, so two walks are
				// made. If a key appears twice, the second position still returns the first
				// match's value.
				string key = this.GetKey(index);

				return this.GetValue(key);
			}
			set
			{
				string key = this.GetKey(index);

				this.SetValue(key, value, AVDictFlags.NONE);
			}
		}


		public AVKeys Keys
		{
			get 
			{
				return new AVKeys(this);
			}
		}

		public AVValues Values
		{
			get 
			{
				return new AVValues(this);
			}
		}

		#endregion

		#region Methods

		public int GetCount()
		{
			return av_dict_count((AVDictionaryUnmanaged*)m_pPointer);
		}

		public string GetKey(int _index)
		{
			IEnumerator enumerator = this.GetEnumerator();

			// The first MoveNext lands on entry 0, and the loop then moves once per remaining
			// step. For index 2 that is three moves in total. An empty dictionary, or an index
			// past the end, returns null.
			if (enumerator.MoveNext())
			{
				while (0 != _index--)
				{
					if (!enumerator.MoveNext())
						return null;
				}

				AVDictionaryEntry entry = (AVDictionaryEntry)enumerator.Current;

				return entry.key;
			}

			return null;
		}

		public string GetValue(string _key)
		{
			// A null or empty key returns null without walking. Otherwise the first entry whose
			// key is ordinally equal wins.
			if (!string.IsNullOrEmpty(_key))
			{
				IEnumerator enumerator = this.GetEnumerator();

				while (enumerator.MoveNext())
				{
					AVDictionaryEntry entry = (AVDictionaryEntry)enumerator.Current;

					if (entry.key == _key)
						return entry.value;
				}
			}

			return null;
		}

		public string GetValue(int index)
		{
			string key = this.GetKey(index);

			return this.GetValue(key);
		}


		public void SetValue(string key, string value)
		{
			this.SetValue(key, value, AVDictFlags.NONE);
		}

		public int IndexOf(string key)
		{
			int i = 0;

			// GetCount is re-read on each pass and GetKey(i) walks from the start each time. The
			// result is -1 when no key matches.
			for ( ; i < this.GetCount(); i++)
				if (this.GetKey(i) == key)
					return i;
			return -1;
		}

		public bool IsExists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		#endregion

		#region Wraper

        public AVDictionaryEntry Find(string key, AVDictFlags flags)
        {
            sbyte* key2 = null;

            AVDictionaryEntry entry;

            try
            {
                // The key is copied into native memory for av_dict_get. Passing null as the
                // previous entry asks for the first match, and the copy is freed in the finally.
                IntPtr keyPtr = FFmpeg.AVBase.AllocString(key);

                key2 = (sbyte*)keyPtr.ToPointer();

                var ptr = (AVDictionaryUnmanaged*)this.m_pPointer;

                var ptr2 = av_dict_get(ptr, key2, null, (int)flags);

                entry = AVBase.CreateDictionaryEntry(ptr2, this);
            }
            finally
            {
                AVBase.FreeMemory((IntPtr)key2);
            }

            return entry;
        }

        public AVDictionaryEntry Find(string key)
        {
            return this.Find(key, AVDictFlags.NONE);
        }

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new AVDictionaryEnumerator(this);
		}

		public virtual IEnumerator<AVDictionaryEntry> GetEnumeratorGeneric()
		{
			return new AVDictionaryEnumerator(this);
		}

		IEnumerator<AVDictionaryEntry> IEnumerable<AVDictionaryEntry>.GetEnumerator()
		{
			return this.GetEnumeratorGeneric();
		}

		#endregion
		#region ICloneable Members

		public virtual object Clone()
		{
            return new AVDictionary(this, AVDictFlags.NONE);
		}

		#endregion

		#region AVDictionaryEnumerator class

		private partial class AVDictionaryEnumerator : IEnumerator, IEnumerator<AVDictionaryEntry>
		{
			#region Constructor

			public AVDictionaryEnumerator(AVDictionary _dictionary)
			{
				// A null m_pEntry means the walk has not started yet.
				m_pEntry = null;
				m_pDictionary = _dictionary;
			}

			#endregion

			#region IEnumerator Members

			public virtual AVDictionaryEntry Current
			{
				get 
				{
					// When no entry has been reached yet, this tries MoveNext first and gives null
					// if that fails. Every access builds a new entry wrapper around the same
					// native entry.
					if (null == m_pEntry && !MoveNext()) return null;

					return AVBase.CreateDictionaryEntry(m_pEntry, m_pDictionary);
				}
			}

			public virtual void Reset()
			{
				this.m_pEntry = null;
			}

			object IEnumerator.Current
			{
				get 
				{
					return Current;
				}
			}

			#endregion
			#region IDisposable Members

			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
				}
			}

			public void Dispose()
			{
				this.Dispose(true);

				GC.SuppressFinalize(this);
			}

			#endregion

			#region Variables

			protected void* m_pEntry;

			protected AVDictionary m_pDictionary;

			#endregion
		}

		#endregion

		#region AVCollection class

		/// <summary>
		/// Base for the position-based Keys and Values views. In this base, GetItem gives null; the
		/// subclasses decide which string each position maps to.
		/// </summary>
		public class AVCollection : IEnumerable, IEnumerable<string>
		{
			#region Constructor

			internal AVCollection(AVDictionary _dictionary)
			{
				m_pDictionary = _dictionary;
			}

			#endregion
			#region Property

			public string this[int index]
			{
				get 
				{
					return this.GetItem(index);
				}
			}

			public int Count
			{
				get 
				{
					// Uses the live dictionary count, so the view follows changes made after it
					// was created.
					return m_pDictionary.GetCount();
				}
			}

			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return new AVCollectionEnumerator(this);
			}

			public virtual IEnumerator<string> GetEnumeratorGeneric()
			{
				return new AVCollectionEnumerator(this);
			}

			IEnumerator<string> IEnumerable<string>.GetEnumerator()
			{
				return this.GetEnumeratorGeneric();
			}

			#endregion

			#region AVCollectionEnumerator class
			private class AVCollectionEnumerator : IEnumerator, IEnumerator<string>
			{
				#region Constructor

				public AVCollectionEnumerator(AVCollection _collection)
				{
					m_nIndex = -1;
					m_pCollection = _collection;
				}
				#endregion

				#region IEnumerator Members

				public virtual bool MoveNext()
				{
					// Increments first, so the first call moves from -1 to 0. The count is re-read
					// on each call, and the result is false once the index reaches it.
					return (++m_nIndex > -1) && m_nIndex < m_pCollection.m_pDictionary.GetCount();
				}

				public virtual string Current
				{
					get 
					{
						// Reading Current before the first MoveNext advances automatically. Any
						// index outside zero to count minus one gives null instead of throwing.
						if (-1 == m_nIndex) MoveNext();

						if (m_nIndex > -1 && m_nIndex < m_pCollection.m_pDictionary.GetCount())
							return m_pCollection.GetItem(m_nIndex);

						return null;
					}
				}


				public virtual void Reset()
				{
					m_nIndex = -1;
				}

				object IEnumerator.Current
				{
					get 
					{
						return Current;
					}
				}

				#endregion
				#region IDisposable Members

				protected virtual void Dispose(bool disposing)
				{
					if (disposing)
					{

					}
				}

				public void Dispose()
				{
					this.Dispose(true);

					GC.SuppressFinalize(this);
				}

				#endregion

				#region Variables

				protected int m_nIndex;

				protected AVCollection m_pCollection;

				#endregion
			}
			#endregion
			#region Methods

			protected virtual string GetItem(int _index)
			{
				return null;
			}

			#endregion

			#region Variables

			protected AVDictionary m_pDictionary;

			#endregion
		}

		#endregion

		#region AVKeys class

		[System.Reflection.DefaultMember("Item")]
		public partial class AVKeys : AVCollection
		{
			protected override string GetItem(int _index)
			{
				return m_pDictionary.GetKey(_index);
			}
		}

		#endregion

		#region AVValues class

		public partial class AVValues : AVCollection
		{
			protected override string GetItem(int _index)
			{
				// Makes two walks, the first to find the key at this position and the second to
				// look its value up by that key.
				string key = m_pDictionary.GetKey(_index);

				return m_pDictionary.GetValue(key);
			}

			public string this[string key]
			{
				get 
				{
					return m_pDictionary.GetValue(key);
				}
				set
				{
					m_pDictionary.SetValue(key, value, AVDictFlags.NONE);
				}
			}

			public string this[int index]
			{
				get 
				{
					string key = m_pDictionary.GetKey(index);

					return m_pDictionary.GetValue(key);
				}
				set
				{
					string key = m_pDictionary.GetKey(index);

					m_pDictionary.SetValue(key, value, AVDictFlags.NONE);
				}
			}
		}
		#endregion
	}
}
