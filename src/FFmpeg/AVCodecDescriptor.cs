/*
 * Exposes libavcodec codec descriptors as managed wrappers that borrow native pointers with no
 * parent. Next walks the global native descriptor list: a null start gives the first entry and a
 * null result marks the end. Find looks a descriptor up by id or by name, and both Next and Find
 * call LibAVCodec.RegisterAll first. The nested AVMimeTypes and AVProfiles views hold only the
 * parent and probe GetMimeType or GetProfile by index until they get null, so Count and
 * enumeration are recomputed on every use. AVCodecDescriptors enumerates the whole list through
 * Next.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace FFmpeg
{
	public unsafe partial class AVCodecDescriptor : AVBase
	{
		#region Constructor

		/// <summary>
		/// Wraps an existing native pointer. Next and Find create these with a null parent.
		/// </summary>
		internal AVCodecDescriptor(void* _pointer, AVBase _parent) 
			: base(_pointer, _parent)
		{
		}
		#endregion

		#region Property


		public AVCodecID id
		{
			get 
			{
				AVCodecDescriptorUnmanaged* ptr = (AVCodecDescriptorUnmanaged*)m_pPointer;

				// Throws when the wrapper holds no pointer, rather than dereferencing null.
				if (null == ptr)
					throw new NullReferenceException();

				return (AVCodecID)ptr->id;
			}
		}

		public AVMimeTypes mime_types
		{
			get 
			{
				// Each access builds a fresh view over this descriptor, and nothing is cached
				// between accesses.
				return new AVMimeTypes(this);
			}
		}

		public AVProfiles profiles
		{
			get 
			{
				return new AVProfiles(this);
			}
		}

		public static AVCodecDescriptors Descriptors
		{
			get 
			{
				// Returns a new stateless collection; every enumerator taken from it starts again
				// from the first descriptor.
				return new AVCodecDescriptors();
			}
		}

		#endregion

		#region Methods

        public static AVCodecDescriptor Next(AVCodecDescriptor _prev)
		{
            // Registration runs before every walk step, so the list can be walked without any
            // earlier setup call.
            LibAVCodec.RegisterAll();

            AVCodecDescriptorUnmanaged* ptr = 
                avcodec_descriptor_next((AVCodecDescriptorUnmanaged*)(null != _prev ? _prev.m_pPointer : null));

			if (null != ptr)
				return new AVCodecDescriptor(ptr, null);

			return null;
		}

        public AVCodecDescriptor Next()
		{
			return Next(this);
		}

		public static AVCodecDescriptor Find(AVCodecID _id)
		{
			LibAVCodec.RegisterAll();

			// Returns null when no descriptor matches the id.
			AVCodecDescriptorUnmanaged* ptr = avcodec_descriptor_get(_id);

			if (null != ptr)
				return new AVCodecDescriptor(ptr, null);

			return null;
		}

		public static AVCodecDescriptor Find(string _name)
		{
			LibAVCodec.RegisterAll();

			// Set to null before the try so that the finally sees a defined value if AllocString
			// throws.
			sbyte* name = null;

			try
			{
				IntPtr namePtr = AVBase.AllocString(_name);

				name = (sbyte*)namePtr.ToPointer();

				AVCodecDescriptorUnmanaged* ptr = avcodec_descriptor_get_by_name(name);

				// Returning from inside the try still runs the finally, which frees the native
				// copy of the name after the lookup has used it.
				if (null != ptr)
					return new AVCodecDescriptor(ptr, null);
			}
			finally
			{
				AVBase.FreeMemory((IntPtr)name);
			}

			return null;
		}

		#endregion

		#region AVBase Members

		public override int _StructureSize { get { return 48; } }

		#endregion

		#region Nested Types

		public class AVMimeTypes : IEnumerable, IEnumerable<string>, IDisposable
		{
			#region Constructor

			/// <summary>
			/// Keeps only the parent reference; every item is looked up through the parent on
			/// demand.
			/// </summary>
			internal AVMimeTypes(AVCodecDescriptor _parent)
			{
				m_Parent = _parent;
			}

			#endregion
			#region Property

			public string this[int index]
			{
				get 
				{
					return m_Parent.GetMimeType(index);
				}
			}

			public int Count
			{
				get 
				{
					// This is a linear probe. For example, with types at 0 and 1 and null at 2:
					// count becomes 1, index 1 is non-null, count becomes 2, index 2 is null, so
					// the result is 2. The result is 0 when index 0 is already null.
					int count = 0;

					if (null != m_Parent.GetMimeType(0))
						do
						{
							++count;
						}
						while (null != m_Parent.GetMimeType(count));

					return count;
				}
			}

			#endregion
			#region Methods

			public string[] ToArray()
			{
				List<string> array = new List<string>();

				try
				{
					// The index is post-incremented, so the calls go 0, 1, 2 and so on. The first
					// null ends the loop and returns what has been gathered, with an empty array
					// when index 0 is null.
					for (int i = 0; ; )
					{
						string mimeType = m_Parent.GetMimeType(i++);

						if (null == mimeType) return array.ToArray();

						array.Add(mimeType);
					}
				}
				finally
				{
					if (array is IDisposable) ((IDisposable)array).Dispose();
				}
			}

			#endregion
			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return new AVMimeTypesEnumerator(m_Parent);
			}

			public virtual IEnumerator<string> GetEnumeratorGeneric()
			{
				return new AVMimeTypesEnumerator(m_Parent);
			}

			IEnumerator<string> IEnumerable<string>.GetEnumerator()
			{
				return this.GetEnumeratorGeneric();
			}

			#endregion
			#region IDisposable Members

			/// <summary>
			/// There is nothing to release, because the view owns no native memory and holds only
			/// the parent reference.
			/// </summary>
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

			#region AVMimeTypesEnumerator class

			class AVMimeTypesEnumerator : IEnumerator, IEnumerator<string>
			{
				#region Constructor

				public AVMimeTypesEnumerator(AVCodecDescriptor _descriptor)
				{
					// An index of -1 means no item has been reached yet.
					m_nIndex = -1;
					m_pDescriptor = _descriptor;
				}
				#endregion

				#region IEnumerator Members

				public virtual bool MoveNext()
				{
					// Probes the next index and advances only when it exists. After the end,
					// repeated calls keep returning false and the index stays on the last item.
					if (null != m_pDescriptor.GetMimeType(m_nIndex + 1))
					{
						++m_nIndex;

						return (true);
					}

					return (false);
				}

				public virtual string Current
				{
					get 
					{
						// Reading Current before MoveNext advances to the first item, and gives
						// null when there is none.
						if (-1 == m_nIndex && !this.MoveNext())
							return (null);

						return (m_pDescriptor.GetMimeType(m_nIndex));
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
						return this.Current;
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

				internal int m_nIndex;

				internal AVCodecDescriptor m_pDescriptor;

				#endregion
			}

			#endregion

			#region Variables

			AVCodecDescriptor m_Parent;

			#endregion
		}

		public class AVProfiles : IEnumerable, IEnumerable<AVProfile>, IDisposable
		{
			#region Constructor

			/// <summary>
			/// Same pattern as AVMimeTypes, but over GetProfile instead of GetMimeType.
			/// </summary>
			internal AVProfiles(AVCodecDescriptor _parent)
			{
				m_Parent = _parent;
			}

			#endregion
			#region Property

			public AVProfile this[int index]
			{
				get 
				{
					return (AVProfile)m_Parent.GetProfile(index);
				}
			}

			public int Count
			{
				get 
				{
					int count = 0;

					if (null != m_Parent.GetProfile(0))
						do
						{
							++count;
						}
						while (null != m_Parent.GetProfile(count));

					return count;
				}
			}

			#endregion
			#region Methods

			public AVProfile[] ToArray()
			{
				List<AVProfile> list = new List<AVProfile>();

				// Index 0 is fetched before the loop, so the loop continues from 1. With profiles
				// at 0 and 1 it adds profile 0, fetches 1, adds it, fetches 2 (null) and stops,
				// giving two items.
				int index = 1;

                AVProfile profile = m_Parent.GetProfile(0);

				if (null != profile)
				{
					do
					{
                        list.Add(profile);

                        profile = m_Parent.GetProfile(index++);
					}
					while (null != profile);
				}

				return list.ToArray();
			}

			#endregion
			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return new AVProfilesEnumerator(m_Parent);
			}

			public virtual IEnumerator<AVProfile> GetEnumeratorGeneric()
			{
				return new AVProfilesEnumerator(m_Parent);
			}

			IEnumerator<AVProfile> IEnumerable<AVProfile>.GetEnumerator()
			{
				return this.GetEnumeratorGeneric();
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

			#region AVProfilesEnumerator class

			class AVProfilesEnumerator : IEnumerator, IEnumerator<AVProfile>
			{
				#region Constructor

				public AVProfilesEnumerator(AVCodecDescriptor _descriptor)
				{
					m_nIndex = -1;
					m_pDescriptor = _descriptor;
				}

				#endregion

				#region IEnumerator Members

				public virtual bool MoveNext()
				{
					// Advances only when the next profile exists, so an exhausted enumerator stays
					// on its last index.
					if (null != m_pDescriptor.GetProfile(m_nIndex + 1))
					{
						++m_nIndex;

						return (true);
					}

					return (false);
				}

				public virtual AVProfile Current
				{
					get 
					{
						// Reading Current before the first MoveNext advances to profile 0, and
						// gives null when the descriptor has no profiles.
						if (-1 == m_nIndex && !this.MoveNext())
							return (null);

						return (m_pDescriptor.GetProfile(m_nIndex));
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
						return this.Current;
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

				internal int m_nIndex;

				internal AVCodecDescriptor m_pDescriptor;

				#endregion
			}

			#endregion

			#region Variables

			AVCodecDescriptor m_Parent;

			#endregion
		}

		public class AVCodecDescriptors : IEnumerable, IEnumerable<AVCodecDescriptor>, IDisposable
		{
			#region Constructor

			public AVCodecDescriptors()
			{
			}

			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return new Enumerator();
			}

			public virtual IEnumerator<AVCodecDescriptor> GetEnumeratorGeneric()
			{
				return new Enumerator();
			}

			IEnumerator<AVCodecDescriptor> IEnumerable<AVCodecDescriptor>.GetEnumerator()
			{
				return this.GetEnumeratorGeneric();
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

			/// <summary>
			/// Tracks the current descriptor and an ended flag. Next derives each step from the
			/// current descriptor, so no index is kept.
			/// </summary>
			class Enumerator : IEnumerator, IEnumerator<AVCodecDescriptor>
			{
				#region Constructor

				public Enumerator()
				{
					this.Reset();
				}

				#endregion

				#region IEnumerator Members

				public virtual bool MoveNext()
				{
					// With m_pCurrent null, Next returns the first descriptor. This makes the
					// first MoveNext after Reset yield item one; after the last it stays ended.
					if (m_bEnded)
						return false;
					AVCodecDescriptor prev = AVCodecDescriptor.Next(m_pCurrent);

					m_pCurrent = prev;
					// Without this flag, a null m_pCurrent after the end would look like a fresh
					// start, and the next MoveNext would begin the walk again.
					m_bEnded = null == prev;

					return null != prev;
				}

				public virtual AVCodecDescriptor Current
				{
					get 
					{
						// Reading Current before any MoveNext loads the first descriptor. After
						// the end, MoveNext returns false at once because of m_bEnded, so this
						// gives null.
						if (null == m_pCurrent)
							this.MoveNext();

						return (m_pCurrent);
					}
				}

				public virtual void Reset()
				{
					// The constructor also calls Reset, so a new enumerator and a reset one start
					// in the same state.
					m_pCurrent = null;
					m_bEnded = false;
				}

				object IEnumerator.Current
				{
					get 
					{
						return this.Current;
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

				protected AVCodecDescriptor m_pCurrent;

				protected bool m_bEnded;

				#endregion
			}
		}

		#endregion
	}
}
