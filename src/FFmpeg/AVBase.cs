/*
 * Wraps native FFmpeg pointers in managed objects whose lifetime follows two reference counts. The
 * public count moves with AddRef, Release and Dispose. The internal count holds one reference for
 * the wrapper itself, or for the parent list that contains it. When the internal count reaches
 * zero, _Free runs the configured release steps, releases the children and disposes the wrapper.
 * The ptrTo factories look a pointer up among a parent's children before building a new wrapper,
 * so repeated lookups through one parent return one object. Native blocks come from av_mallocz, go
 * back through av_free, and are recorded in the shared AVMemory list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	/// <summary>
	/// Equality between wrappers goes by native pointer, both in Equals and in the == and !=
	/// operators, so two distinct wrappers of one pointer compare equal.
	/// </summary>
	public class AVBase : AVMemory
	{
		/// <summary>
		/// True only when m_pPointer came from AllocPointer; _Free then hands that block to
		/// FreeMemory.
		/// </summary>
		private bool m_bAllocated;

		/// <summary>
		/// Public count: it starts at 1 for a wrapper made without a parent and at 0 for one made
		/// with a parent. When Release or Dispose takes it from 1 to 0, the wrapper gives up its
		/// own internal reference.
		/// </summary>
		private volatile int m_lRefCount;

		/// <summary>
		/// Internal count; the native data is freed when it reaches 0. A root wrapper holds 1 from
		/// its constructor, and a child holds 1 for its parent's list, which RemoveObject or
		/// _FreeObjects releases.
		/// </summary>
		private volatile int m_lInternalRefCount;

		/// <summary>
		/// Set by the first Dispose; after it AddRef and Release do nothing and ValidateObject
		/// throws.
		/// </summary>
		private bool m_bDisposed;

		internal static bool s_bDllLoaded;

		/// <summary>
		/// Handles returned by NativeLibrary.Load. The static constructor nulls all eight, and
		/// EnsureLibraryLoaded fills the avutil, avcodec, avformat, swscale and swresample ones.
		/// </summary>
		internal unsafe static void* m_hLibAVUtil;

		internal unsafe static void* m_hLibAVCodec;

		internal unsafe static void* m_hLibAVFormat;

		internal unsafe static void* m_hLibAVFilter;

		internal unsafe static void* m_hLibAVDevice;

		internal unsafe static void* m_hLibPostproc;

		internal unsafe static void* m_hLibSwscale;

		internal unsafe static void* m_hLibSwresample;

		/// <summary>
		/// Named native blocks, one per key; SetMemory frees the block already under a key before
		/// storing a new one.
		/// </summary>
		private SortedList<string, nint> m_ObjectMemory;

		/// <summary>
		/// Child wrappers on which this object holds an internal reference; GetObject searches them
		/// by native pointer, and _FreeObjects sets the field to null.
		/// </summary>
		private List<AVBase> m_Objects;

		/// <summary>
		/// Native structure the wrapper stands for; it is owned only as far as m_bAllocated and the
		/// free functions say.
		/// </summary>
		protected unsafe void* m_pPointer;

		/// <summary>
		/// Parent given at construction; this class never reassigns it.
		/// </summary>
		protected AVBase m_pParent;

		/// <summary>
		/// How the native data is released when the last internal reference goes: the destructor
		/// empties the structure, then m_pFree (pointer) or m_pFreep (address of the pointer) frees
		/// it. Null means the wrapper does not own that step.
		/// </summary>
		protected unsafe delegate*<void*, void> m_pDescructor;

		protected unsafe delegate*<void*, void> m_pFree;

		protected unsafe delegate*<void**, void> m_pFreep;

		/// <summary>
		/// A wrapper with no native pointer and no parent is a root: public count 1, internal count
		/// 1.
		/// </summary>
		protected unsafe AVBase()
			: this(null, default(AVBase))
		{
		}

		/// <summary>
		/// Registers the wrapper either with its parent or as a root. Trace with a parent:
		/// InternalAddRef makes the internal count 1, AddObject raises it to 2 and lists the child,
		/// and InternalRelease brings it back to 1. The parent's list then holds the only internal
		/// reference and the public count stays 0. Without a parent, AddRef makes the public count
		/// 1 beside the internal 1.
		/// </summary>
		internal unsafe AVBase(void* _pointer, AVBase _parent)
		{
			m_bAllocated = false;
			m_lRefCount = 0;
			m_lInternalRefCount = 0;
			m_bDisposed = false;
			m_pFree = null;
			m_pDescructor = null;
			m_pFreep = null;
			m_pPointer = _pointer;
			m_pParent = _parent;
			// Stays false if library loading or registration with the parent throws, so the
			// finally block disposes the base part before the exception leaves the constructor.
			bool constructed = false;
			try
			{
				EnsureLibraryLoaded();
				InternalAddRef();
				m_ObjectMemory = new SortedList<string, nint>();
				m_Objects = new List<AVBase>();
				if (_parent != null)
				{
					// AddObject throws ObjectDisposedException if the parent is already disposed.
					// It returns false when the parent already lists an equal wrapper; the new
					// wrapper then keeps its own internal reference and is not listed.
					if (_parent.AddObject(this))
					{
						// Drops the constructor's own reference now that the parent's list holds
						// one.
						InternalRelease();
					}
				}
				else
				{
					AddRef();
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Dispose's share of the release: at most once per wrapper it drops one public reference,
		/// and only a count going from 1 to 0 releases the internal reference. A child with public
		/// count 0 is just marked disposed, and its native data waits for the parent.
		/// </summary>
		private void ReleaseOnce()
		{
			if (!m_bDisposed)
			{
				// Marked before the release: the release to zero frees the native data, and would
				// otherwise dispose this wrapper a second time from inside its own Dispose.
				m_bDisposed = true;
				if (m_lRefCount > 0 && --m_lRefCount == 0)
				{
					InternalRelease();
				}
			}
		}

		/// <summary>
		/// Frees the native data only while an internal reference remains, so a wrapper already
		/// released to zero is not freed again by this route.
		/// </summary>
		private void FreeIfReferenced()
		{
			if (m_lInternalRefCount > 0)
			{
				_Free();
			}
		}

		/// <summary>
		/// Returns the count before the increment; a disposed wrapper counts nothing and returns 0.
		/// </summary>
		internal int AddRef()
		{
			int previous = 0;
			if (!m_bDisposed)
			{
				previous = m_lRefCount;
				m_lRefCount = m_lRefCount + 1;
			}
			return previous;
		}

		/// <summary>
		/// Returns the count after the decrement. Example for a root wrapper: public 1, Release
		/// returns 0, InternalRelease takes the internal count from 1 to 0, _Free runs, and then
		/// Dispose runs. Its ReleaseOnce finds the public count already 0 and releases nothing
		/// more. Calls at count 0 or after disposal return 0 and change nothing.
		/// </summary>
		internal int Release()
		{
			int result = 0;
			if (!m_bDisposed && m_lRefCount > 0)
			{
				result = --m_lRefCount;
				if (result == 0)
				{
					InternalRelease();
				}
			}
			return result;
		}

		private int InternalAddRef()
		{
			return ++m_lInternalRefCount;
		}

		/// <summary>
		/// Returns the new count. At zero the native data and children go first, then the wrapper
		/// disposes itself, unless Dispose led here, as m_bDisposed shows.
		/// </summary>
		private int InternalRelease()
		{
			int result = --m_lInternalRefCount;
			if (result == 0)
			{
				_Free();
				if (!m_bDisposed && this != null)
				{
					((IDisposable)this).Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// Loads the FFmpeg libraries once, so a missing library fails at the first wrapper.
		/// </summary>
		internal static unsafe void EnsureLibraryLoaded()
		{
			// The flag is set only after all five loads, so a load that throws leaves it false and
			// the next constructor tries again.
			if (!s_bDllLoaded)
			{
				m_hLibAVUtil = (void*)NativeLibrary.Load("avutil", typeof(AVBase).Assembly, null);
				m_hLibAVCodec = (void*)NativeLibrary.Load("avcodec", typeof(AVBase).Assembly, null);
				m_hLibAVFormat = (void*)NativeLibrary.Load("avformat", typeof(AVBase).Assembly, null);
				m_hLibSwscale = (void*)NativeLibrary.Load("swscale", typeof(AVBase).Assembly, null);
				m_hLibSwresample = (void*)NativeLibrary.Load("swresample", typeof(AVBase).Assembly, null);
				s_bDllLoaded = true;
			}
		}

		/// <summary>
		/// Releases the child wrappers and the native data the wrapper owns: the destructor and free
		/// functions set for it, then the block from AllocPointer. The pointer is cleared, so this
		/// runs once per pointer.
		/// </summary>
		internal virtual unsafe void _Free()
		{
			// Children go first, so each releases its internal reference while this wrapper's
			// native structure still exists.
			_FreeObjects();
			void* p = m_pPointer;
			if (p != null)
			{
				if (m_pDescructor != null) m_pDescructor(p);
				if (m_pFree != null) m_pFree(p);
				// m_pFreep gets the address of the local copy, so whatever it writes there does
				// not reach m_pPointer, which is cleared two lines below.
				if (m_pFreep != null) m_pFreep(&p);
				if (m_bAllocated) FreeMemory((IntPtr)m_pPointer);
				m_pPointer = null;
			}
			// The release steps and the ownership flag are cleared even when the pointer was
			// already null, so a later pointer starts with no release steps.
			m_pDescructor = null;
			m_pFree = null;
			m_pFreep = null;
			m_bAllocated = false;
		}

		/// <summary>
		/// Gives the wrapper a zero-filled native block of _size bytes that it owns and frees.
		/// </summary>
		protected unsafe void AllocPointer(int _size)
		{
			// AllocMemory throws ArgumentOutOfRangeException for a size of 0 or less; a zero
			// result leaves m_bAllocated false.
			m_pPointer = (void*)AllocMemory(_size);
			m_bAllocated = m_pPointer != null;
		}

		protected void ValidateObject()
		{
			// ToString() supplies the object name in the exception.
			if (m_bDisposed)
			{
				throw new ObjectDisposedException(ToString());
			}
		}

		/// <summary>
		/// Swaps the pointer without freeing anything and without touching m_bAllocated or the
		/// release steps, unlike the _Pointer setter.
		/// </summary>
		internal unsafe void ChangePointer(void* p)
		{
			m_pPointer = p;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}
			// Two wrappers are equal when they wrap the same native pointer, including when both
			// pointers are null.
			if (obj is AVBase other && other.m_pPointer == m_pPointer)
			{
				return true;
			}
			return base.Equals(obj);
		}

		public virtual unsafe nint _Pointer
		{
			get
			{
				return new IntPtr(m_pPointer);
			}
			internal set
			{
				// Setting the current value does nothing. A new value first runs _Free on the old
				// one, which also clears the release steps and m_bAllocated, so the new pointer is
				// not owned until they are set again.
				if ((nint)m_pPointer != value)
				{
					_Free();
					m_pPointer = value.ToPointer();
				}
			}
		}

		public bool _IsAllocated
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bAllocated;
			}
		}

		/// <summary>
		/// The base wrapper reports 0.
		/// </summary>
		public virtual int _StructureSize => 0;

		internal AVBase _Parent => m_pParent;

		internal virtual void _FreeObjects()
		{
			// The list is detached under its lock, so a second call finds m_Objects null and
			// returns at once.
			List<AVBase> objects = m_Objects;
			if (objects != null)
			{
				lock (objects)
				{
					m_Objects = null;
					while (objects.Count > 0)
					{
						// Each child loses the reference this list held; a child whose internal
						// count reaches 0 frees its native data and disposes itself.
						objects[0].InternalRelease();
						objects.RemoveAt(0);
					}
				}
				if (objects is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected unsafe bool _EnsurePointer([MarshalAs(UnmanagedType.U1)] bool bThrow)
		{
			// A null pointer on a disposed wrapper throws ObjectDisposedException from
			// ValidateObject; otherwise bThrow chooses between NullReferenceException and
			// returning false.
			if (m_pPointer == null)
			{
				ValidateObject();
				if (bThrow)
				{
					throw new NullReferenceException();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Acts like the one-argument form with bThrow true: a null pointer always throws.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected unsafe bool _EnsurePointer()
		{
			if (m_pPointer == null)
			{
				ValidateObject();
				throw new NullReferenceException();
			}
			return true;
		}

		/// <summary>
		/// Pattern shared by every ptrTo and Create factory below. A null pointer gives null. With
		/// a parent, a child already listed for that pointer is returned; otherwise a new wrapper
		/// is built with that parent. With no parent nothing is looked up, so two calls give two
		/// distinct wrappers that still compare equal by pointer.
		/// </summary>
		internal static unsafe AVOption ptrToAVOption(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			// The cast throws InvalidCastException if the child listed for this pointer is a
			// different wrapper type.
			AVOption aVOption = (AVOption)_parent?.GetObject((IntPtr)p);
			if (aVOption != null)
			{
				return aVOption;
			}
			return new AVOption(p, _parent);
		}

		internal static unsafe AVBase ptrToAVBase(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVBase aVBase = _parent?.GetObject((IntPtr)p);
			if (aVBase != null)
			{
				return aVBase;
			}
			// The AVBase constructor lists the new wrapper with the parent, so the next call for p
			// through that parent returns this same object.
			return new AVBase(p, _parent);
		}

		internal static unsafe AVDictionary ptrToAVDictionary(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVDictionary aVDictionary = (AVDictionary)_parent?.GetObject((IntPtr)p);
			if (aVDictionary != null)
			{
				return aVDictionary;
			}
			return new AVDictionary(p, _parent);
		}

		internal static unsafe AVOptionRanges ptrToAVOptionRanges(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVOptionRanges aVOptionRanges = (AVOptionRanges)_parent?.GetObject((IntPtr)p);
			if (aVOptionRanges != null)
			{
				return aVOptionRanges;
			}
			return new AVOptionRanges(p, _parent);
		}

		internal static unsafe AVOptionRange ptrToAVOptionRange(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVOptionRange aVOptionRange = (AVOptionRange)_parent?.GetObject((IntPtr)p);
			if (aVOptionRange != null)
			{
				return aVOptionRange;
			}
			return new AVOptionRange(p, _parent);
		}

		internal static unsafe AVClass ptrToAVClass(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVClass aVClass = (AVClass)_parent?.GetObject((IntPtr)p);
			if (aVClass != null)
			{
				return aVClass;
			}
			return new AVClass(p, _parent);
		}

		/// <summary>
		/// Same lookup-then-construct rule as the ptrTo factories, under another name.
		/// </summary>
		internal static unsafe AVDictionaryEntry CreateDictionaryEntry(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVDictionaryEntry aVDictionaryEntry = (AVDictionaryEntry)_parent?.GetObject((IntPtr)p);
			if (aVDictionaryEntry != null)
			{
				return aVDictionaryEntry;
			}
			return new AVDictionaryEntry(p, _parent);
		}

		internal static unsafe AVStereo3D ptrToAVStereo3D(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVStereo3D aVStereo3D = (AVStereo3D)_parent?.GetObject((IntPtr)p);
			if (aVStereo3D != null)
			{
				return aVStereo3D;
			}
			return new AVStereo3D(p, _parent);
		}

		internal static unsafe AVProfile ptrToAVProfile(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVProfile aVProfile = (AVProfile)_parent?.GetObject((IntPtr)p);
			if (aVProfile != null)
			{
				return aVProfile;
			}
			return new AVProfile(p, _parent);
		}

		/// <summary>
		/// Instance overloads pass this as the parent, so the result is cached in this wrapper's
		/// child list.
		/// </summary>
		internal unsafe AVOption ptrToAVOption(void* p)
		{
			return ptrToAVOption(p, this);
		}

		internal unsafe AVOptionRange ptrToAVOptionRange(void* p)
		{
			return ptrToAVOptionRange(p, this);
		}

		internal unsafe AVProfile ptrToAVProfile(void* p)
		{
			return ptrToAVProfile(p, this);
		}

		internal unsafe AVDictionaryEntry CreateDictionaryEntry(void* p)
		{
			return CreateDictionaryEntry(p, this);
		}

		/// <summary>
		/// Linear search for the first child whose _Pointer equals p; a zero pointer returns null
		/// without taking the lock.
		/// </summary>
		protected AVBase GetObject(IntPtr p)
		{
			if (!(p == IntPtr.Zero))
			{
				lock (m_Objects)
				{
					for (int i = 0; i < m_Objects.Count; i++)
					{
						if (m_Objects[i]._Pointer == p)
						{
							return m_Objects[i];
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gives the child an internal reference held by this list. Returns false for null or for a
		/// child that List.Contains already finds. Contains uses the overridden Equals, so a
		/// different wrapper of an already listed pointer is refused too.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool AddObject(AVBase _object)
		{
			bool result = false;
			ValidateObject();
			lock (m_Objects)
			{
				if (_object != null && !m_Objects.Contains(_object))
				{
					_object.m_lInternalRefCount = _object.m_lInternalRefCount + 1;
					m_Objects.Add(_object);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Replaces the child listed for p with _object, and returns false with no change when
		/// _object already wraps p.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool AddObject(IntPtr p, AVBase _object)
		{
			if (_object != null && _object._Pointer == p)
			{
				return false;
			}
			AVBase oldObject = GetObject(p);
			if (oldObject != null)
			{
				// The extra reference keeps the old wrapper alive through RemoveObject. The
				// finally block drops it after _object is listed, so if this list held its last
				// reference, it is freed only then.
				oldObject.m_lInternalRefCount = oldObject.m_lInternalRefCount + 1;
			}
			try
			{
				RemoveObject(p);
				return AddObject(_object);
			}
			finally
			{
				oldObject?.InternalRelease();
			}
		}

		/// <summary>
		/// Only the first child wrapping p is released and unlisted; a zero pointer is ignored.
		/// </summary>
		protected void RemoveObject(IntPtr p)
		{
			if (!(p == IntPtr.Zero))
			{
				lock (m_Objects)
				{
					for (int i = 0; i < m_Objects.Count; i++)
					{
						if (m_Objects[i]._Pointer == p)
						{
							m_Objects[i].InternalRelease();
							m_Objects.RemoveAt(i);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns IntPtr.Zero for an unknown key.
		/// </summary>
		protected nint GetMemory(string _key)
		{
			lock (m_ObjectMemory)
			{
				if (m_ObjectMemory.ContainsKey(_key))
				{
					return m_ObjectMemory[_key];
				}
			}
			return IntPtr.Zero;
		}

		protected void SetMemory(string _key, nint _pointer)
		{
			// A null or empty key throws; an existing block under the key is freed before the new
			// pointer is stored.
			if (string.IsNullOrEmpty(_key))
			{
				throw new ArgumentNullException();
			}
			FreeMemory(_key);
			lock (m_ObjectMemory)
			{
				m_ObjectMemory.Add(_key, _pointer);
			}
		}

		/// <summary>
		/// Gets a zero-filled block from av_mallocz. Sizes of 0 or less throw. A failed allocation
		/// returns IntPtr.Zero and is not recorded; a successful one is recorded in the shared
		/// AVMemory list.
		/// </summary>
		public static unsafe nint AllocMemory(int _size)
		{
			if (_size <= 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			nint value = (IntPtr)Module1.av_mallocz((ulong)_size);
			if (!(value == IntPtr.Zero))
			{
				lock (AVMemory.m_AllocatedMemory)
				{
					AVMemory.m_AllocatedMemory.Add(value);
				}
			}
			return value;
		}

		/// <summary>
		/// The block is stored under _key only when allocation succeeded and the key is non-empty;
		/// otherwise the caller frees it with FreeMemory.
		/// </summary>
		protected nint AllocMemory(string _key, int _size)
		{
			nint memory = AllocMemory(_size);
			if (memory != IntPtr.Zero && !string.IsNullOrEmpty(_key))
			{
				SetMemory(_key, memory);
			}
			return memory;
		}

		public static nint AllocString(string _value)
		{
			return AllocString(_value, false);
		}

		/// <summary>
		/// Copies the string with its terminator into native memory from AllocMemory: UTF-16 when
		/// bUnicode is set, else UTF-8 as FFmpeg reads it. A null string gives IntPtr.Zero.
		/// </summary>
		public static nint AllocString(string _value, [MarshalAs(UnmanagedType.U1)] bool bUnicode)
		{
			if (_value == null)
			{
				return IntPtr.Zero;
			}
			// Example: "ab" gives 3 bytes in UTF-8 and 6 in UTF-16. An empty string still gives a
			// terminator of 1 or 2 bytes, so AllocMemory never receives size 0.
			byte[] bytes = (bUnicode ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8).GetBytes(_value + "\0");
			nint memory = AllocMemory(bytes.Length);
			Marshal.Copy(bytes, 0, memory, bytes.Length);
			return memory;
		}

		/// <summary>
		/// Stores the string under _key by the same rule as AllocMemory(string, int).
		/// </summary>
		protected nint AllocString(string _key, string _value, [MarshalAs(UnmanagedType.U1)] bool bUnicode)
		{
			nint memory = AllocString(_value, bUnicode);
			if (memory != IntPtr.Zero && !string.IsNullOrEmpty(_key))
			{
				SetMemory(_key, memory);
			}
			return memory;
		}

		protected nint AllocString(string _key, string _value)
		{
			nint memory = AllocString(_value, false);
			if (memory != IntPtr.Zero && !string.IsNullOrEmpty(_key))
			{
				SetMemory(_key, memory);
			}
			return memory;
		}

		/// <summary>
		/// A zero pointer is ignored. Any other pointer is dropped from the shared record if
		/// present and then passed to av_free, whether or not it was recorded.
		/// </summary>
		public unsafe static void FreeMemory(IntPtr _memory)
		{
			if (!(_memory == IntPtr.Zero))
			{
				lock (AVMemory.m_AllocatedMemory)
				{
					if (AVMemory.m_AllocatedMemory.Contains(_memory))
					{
						AVMemory.m_AllocatedMemory.Remove(_memory);
					}
				}
				Module1.av_free(_memory.ToPointer());
			}
		}

		/// <summary>
		/// Frees and forgets the block under _key; an unknown key does nothing.
		/// </summary>
		protected void FreeMemory(string _key)
		{
			lock (m_ObjectMemory)
			{
				if (m_ObjectMemory.ContainsKey(_key))
				{
					FreeMemory(m_ObjectMemory[_key]);
					m_ObjectMemory.Remove(_key);
				}
			}
		}

		/// <summary>
		/// True while a block is stored under _key.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsAllocated(string _key)
		{
			lock (m_ObjectMemory)
			{
				return m_ObjectMemory.ContainsKey(_key);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(AVBase _object, IntPtr p)
		{
			// The object cast tests for null without re-entering this operator; a null wrapper
			// equals only IntPtr.Zero.
			if ((object)_object == null)
			{
				return p == IntPtr.Zero;
			}
			return _object._Pointer == p;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(AVBase _left, AVBase _right)
		{
			// Two non-null wrappers compare their native pointers; otherwise the result is true
			// only when both are null.
			if ((object)_left != null && (object)_right != null)
			{
				return _left._Pointer == _right._Pointer;
			}
			return (object)_right == (object)_left;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(AVBase _object, IntPtr p)
		{
			// Negation of the wrapper-to-pointer == rule, written out inline.
			return !(((object)_object != null) ? (_object._Pointer == p) : (p == IntPtr.Zero));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(AVBase _left, AVBase _right)
		{
			return !(_left == _right);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool TraceValues(AVBase _object)
		{
			if (_object != null)
			{
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool TraceValues()
		{
			int result;
			if (this != null)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// Explicit disposal gives up one public reference through ReleaseOnce. The finalizer path
		/// frees native data only while an internal reference remains and changes neither count. On
		/// both paths the base Dispose runs in finally, even if the release throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseOnce();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					if (m_lInternalRefCount > 0)
					{
						_Free();
					}
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Every handle starts null and the flag false until the first wrapper calls
		/// EnsureLibraryLoaded.
		/// </summary>
		static unsafe AVBase()
		{
			s_bDllLoaded = false;
			m_hLibAVUtil = null;
			m_hLibAVCodec = null;
			m_hLibAVFormat = null;
			m_hLibAVFilter = null;
			m_hLibAVDevice = null;
			m_hLibPostproc = null;
			m_hLibSwscale = null;
			m_hLibSwresample = null;
		}

		internal static unsafe AVRational ptrToAVRational(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			// The explicit parent test behaves like the ?. form above: with no parent there is no
			// lookup and a fresh wrapper every call.
			AVRational aVRational = ((_parent != null) ? ((AVRational)_parent.GetObject((IntPtr)p)) : null);
			if (aVRational != null)
			{
				return aVRational;
			}
			return new AVRational(p, _parent);
		}

		internal static unsafe AVCodecHWConfig ptrToAVCodecHWConfig(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodecHWConfig aVCodecHWConfig = ((_parent != null) ? ((AVCodecHWConfig)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodecHWConfig != null)
			{
				return aVCodecHWConfig;
			}
			return new AVCodecHWConfig(p, _parent);
		}

		internal static unsafe AVComponentDescriptor ptrToAVComponentDescriptor(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVComponentDescriptor aVComponentDescriptor = ((_parent != null) ? ((AVComponentDescriptor)_parent.GetObject((IntPtr)p)) : null);
			if (aVComponentDescriptor != null)
			{
				return aVComponentDescriptor;
			}
			return new AVComponentDescriptor(p, _parent);
		}

		internal static unsafe AVPicture ptrToAVPicture(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVPicture aVPicture = ((_parent != null) ? ((AVPicture)_parent.GetObject((IntPtr)p)) : null);
			if (aVPicture != null)
			{
				return aVPicture;
			}
			return new AVPicture(p, _parent);
		}

		internal static unsafe AVSubtitleRect ptrToAVSubtitleRect(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVSubtitleRect aVSubtitleRect = ((_parent != null) ? ((AVSubtitleRect)_parent.GetObject((IntPtr)p)) : null);
			if (aVSubtitleRect != null)
			{
				return aVSubtitleRect;
			}
			return new AVSubtitleRect(p, _parent);
		}

		internal static unsafe AVBufferRef ptrToAVBufferRef(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVBufferRef aVBufferRef = ((_parent != null) ? ((AVBufferRef)_parent.GetObject((IntPtr)p)) : null);
			if (aVBufferRef != null)
			{
				return aVBufferRef;
			}
			return new AVBufferRef(p, _parent);
		}

		internal static unsafe AVPacketSideData ptrToAVPacketSideData(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVPacketSideData aVPacketSideData = ((_parent != null) ? ((AVPacketSideData)_parent.GetObject((IntPtr)p)) : null);
			if (aVPacketSideData != null)
			{
				return aVPacketSideData;
			}
			return new AVPacketSideData(p, _parent);
		}

		internal static unsafe AVFrameSideData ptrToAVFrameSideData(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVFrameSideData aVFrameSideData = ((_parent != null) ? ((AVFrameSideData)_parent.GetObject((IntPtr)p)) : null);
			if (aVFrameSideData != null)
			{
				return aVFrameSideData;
			}
			return new AVFrameSideData(p, _parent);
		}

		internal static unsafe AVCodec ptrToAVCodec(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodec aVCodec = ((_parent != null) ? ((AVCodec)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodec != null)
			{
				return aVCodec;
			}
			return new AVCodec(p, _parent);
		}

		internal static unsafe RcOverride ptrToRcOverride(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			RcOverride rcOverride = ((_parent != null) ? ((RcOverride)_parent.GetObject((IntPtr)p)) : null);
			if (rcOverride != null)
			{
				return rcOverride;
			}
			return new RcOverride(p, _parent);
		}

		internal static unsafe AVFrame ptrToAVFrame(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVFrame aVFrame = ((_parent != null) ? ((AVFrame)_parent.GetObject((IntPtr)p)) : null);
			if (aVFrame != null)
			{
				return aVFrame;
			}
			return new AVFrame(p, _parent);
		}

		internal static unsafe AVCodecDescriptor ptrToAVCodecDescriptor(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodecDescriptor aVCodecDescriptor = ((_parent != null) ? ((AVCodecDescriptor)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodecDescriptor != null)
			{
				return aVCodecDescriptor;
			}
			return new AVCodecDescriptor(p, _parent);
		}

		internal static unsafe AVCodecParser ptrToAVCodecParser(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodecParser aVCodecParser = ((_parent != null) ? ((AVCodecParser)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodecParser != null)
			{
				return aVCodecParser;
			}
			return new AVCodecParser(p, _parent);
		}

		internal static unsafe AVBitStreamFilter ptrToAVBitStreamFilter(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVBitStreamFilter aVBitStreamFilter = ((_parent != null) ? ((AVBitStreamFilter)_parent.GetObject((IntPtr)p)) : null);
			if (aVBitStreamFilter != null)
			{
				return aVBitStreamFilter;
			}
			return new AVBitStreamFilter(p, _parent);
		}

		internal static unsafe AVCodecParameters ptrToAVCodecParameters(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodecParameters aVCodecParameters = ((_parent != null) ? ((AVCodecParameters)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodecParameters != null)
			{
				return aVCodecParameters;
			}
			return new AVCodecParameters(p, _parent);
		}

		internal unsafe AVRational ptrToAVRational(void* p)
		{
			return ptrToAVRational(p, this);
		}

		internal unsafe AVClass ptrToAVClass(void* p)
		{
			return ptrToAVClass(p, this);
		}

		internal unsafe AVCodecHWConfig ptrToAVCodecHWConfig(void* p)
		{
			return ptrToAVCodecHWConfig(p, this);
		}

		internal unsafe AVComponentDescriptor ptrToAVComponentDescriptor(void* p)
		{
			return ptrToAVComponentDescriptor(p, this);
		}

		internal unsafe AVPicture ptrToAVPicture(void* p)
		{
			return ptrToAVPicture(p, this);
		}

		internal unsafe AVSubtitleRect ptrToAVSubtitleRect(void* p)
		{
			return ptrToAVSubtitleRect(p, this);
		}

		internal unsafe AVDictionary ptrToAVDictionary(void* p)
		{
			return ptrToAVDictionary(p, this);
		}

		internal unsafe AVBufferRef ptrToAVBufferRef(void* p)
		{
			return ptrToAVBufferRef(p, this);
		}

		internal unsafe AVPacketSideData ptrToAVPacketSideData(void* p)
		{
			return ptrToAVPacketSideData(p, this);
		}

		internal unsafe AVFrameSideData ptrToAVFrameSideData(void* p)
		{
			return ptrToAVFrameSideData(p, this);
		}

		internal unsafe AVCodec ptrToAVCodec(void* p)
		{
			return ptrToAVCodec(p, this);
		}

		internal unsafe RcOverride ptrToRcOverride(void* p)
		{
			return ptrToRcOverride(p, this);
		}

		internal unsafe AVFrame ptrToAVFrame(void* p)
		{
			return ptrToAVFrame(p, this);
		}

		internal unsafe AVCodecDescriptor ptrToAVCodecDescriptor(void* p)
		{
			return ptrToAVCodecDescriptor(p, this);
		}

		internal unsafe AVCodecParser ptrToAVCodecParser(void* p)
		{
			return ptrToAVCodecParser(p, this);
		}

		internal unsafe AVBitStreamFilter ptrToAVBitStreamFilter(void* p)
		{
			return ptrToAVBitStreamFilter(p, this);
		}

		internal unsafe AVCodecParameters ptrToAVCodecParameters(void* p)
		{
			return ptrToAVCodecParameters(p, this);
		}

		/// <summary>
		/// The device, format, I/O and protocol factories below follow the same
		/// lookup-then-construct rule.
		/// </summary>
		internal static unsafe AVDeviceCapabilitiesQuery ptrToAVDeviceCapabilitiesQuery(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVDeviceCapabilitiesQuery aVDeviceCapabilitiesQuery = ((_parent != null) ? ((AVDeviceCapabilitiesQuery)_parent.GetObject((IntPtr)p)) : null);
			if (aVDeviceCapabilitiesQuery != null)
			{
				return aVDeviceCapabilitiesQuery;
			}
			return new AVDeviceCapabilitiesQuery(p, _parent);
		}

		internal static unsafe AVFormatContext ptrToAVFormatContext(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVFormatContext aVFormatContext = ((_parent != null) ? ((AVFormatContext)_parent.GetObject((IntPtr)p)) : null);
			if (aVFormatContext != null)
			{
				return aVFormatContext;
			}
			return new AVFormatContext(p, _parent);
		}

		internal static unsafe AVDeviceInfo ptrToAVDeviceInfo(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVDeviceInfo aVDeviceInfo = ((_parent != null) ? ((AVDeviceInfo)_parent.GetObject((IntPtr)p)) : null);
			if (aVDeviceInfo != null)
			{
				return aVDeviceInfo;
			}
			return new AVDeviceInfo(p, _parent);
		}

		/// <summary>
		/// Instance forms like this use the current wrapper as parent, so repeated calls for one
		/// pointer return one object.
		/// </summary>
		internal unsafe AVFormatContext ptrToAVFormatContext(void* p)
		{
			return ptrToAVFormatContext(p, this);
		}

		internal unsafe AVDeviceInfo ptrToAVDeviceInfo(void* p)
		{
			return ptrToAVDeviceInfo(p, this);
		}

		internal static unsafe AVOptions ptrToAVOptions(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVOptions aVOptions = ((_parent != null) ? ((AVOptions)_parent.GetObject((IntPtr)p)) : null);
			if (aVOptions != null)
			{
				return aVOptions;
			}
			return new AVOptions(p, _parent);
		}

		internal unsafe AVOptions ptrToAVOptions(void* p)
		{
			return ptrToAVOptions(p, this);
		}

		internal static unsafe AVCodecTag ptrToAVCodecTag(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodecTag aVCodecTag = ((_parent != null) ? ((AVCodecTag)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodecTag != null)
			{
				return aVCodecTag;
			}
			return new AVCodecTag(p, _parent);
		}

		internal static unsafe AVCodecContext ptrToAVCodecContext(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVCodecContext aVCodecContext = ((_parent != null) ? ((AVCodecContext)_parent.GetObject((IntPtr)p)) : null);
			if (aVCodecContext != null)
			{
				return aVCodecContext;
			}
			return new AVCodecContext(p, _parent);
		}

		internal static unsafe AVPacket ptrToAVPacket(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVPacket aVPacket = ((_parent != null) ? ((AVPacket)_parent.GetObject((IntPtr)p)) : null);
			if (aVPacket != null)
			{
				return aVPacket;
			}
			return new AVPacket(p, _parent);
		}

		internal static unsafe AVInputFormat ptrToAVInputFormat(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVInputFormat aVInputFormat = ((_parent != null) ? ((AVInputFormat)_parent.GetObject((IntPtr)p)) : null);
			if (aVInputFormat != null)
			{
				return aVInputFormat;
			}
			return new AVInputFormat(p, _parent);
		}

		internal static unsafe AVOutputFormat ptrToAVOutputFormat(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVOutputFormat aVOutputFormat = ((_parent != null) ? ((AVOutputFormat)_parent.GetObject((IntPtr)p)) : null);
			if (aVOutputFormat != null)
			{
				return aVOutputFormat;
			}
			return new AVOutputFormat(p, _parent);
		}

		internal static unsafe AVIOContext ptrToAVIOContext(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVIOContext aVIOContext = ((_parent != null) ? ((AVIOContext)_parent.GetObject((IntPtr)p)) : null);
			if (aVIOContext != null)
			{
				return aVIOContext;
			}
			return new AVIOContext(p, _parent);
		}

		internal static unsafe AVProgram ptrToAVProgram(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVProgram aVProgram = ((_parent != null) ? ((AVProgram)_parent.GetObject((IntPtr)p)) : null);
			if (aVProgram != null)
			{
				return aVProgram;
			}
			return new AVProgram(p, _parent);
		}

		internal static unsafe AVChapter ptrToAVChapter(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVChapter aVChapter = ((_parent != null) ? ((AVChapter)_parent.GetObject((IntPtr)p)) : null);
			if (aVChapter != null)
			{
				return aVChapter;
			}
			return new AVChapter(p, _parent);
		}

		internal static unsafe AVStream ptrToAVStream(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVStream aVStream = ((_parent != null) ? ((AVStream)_parent.GetObject((IntPtr)p)) : null);
			if (aVStream != null)
			{
				return aVStream;
			}
			return new AVStream(p, _parent);
		}

		internal static unsafe URLProtocol ptrToURLProtocol(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			URLProtocol uRLProtocol = ((_parent != null) ? ((URLProtocol)_parent.GetObject((IntPtr)p)) : null);
			if (uRLProtocol != null)
			{
				return uRLProtocol;
			}
			return new URLProtocol(p, _parent);
		}

		internal static unsafe URLContext ptrToURLContext(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			URLContext uRLContext = ((_parent != null) ? ((URLContext)_parent.GetObject((IntPtr)p)) : null);
			if (uRLContext != null)
			{
				return uRLContext;
			}
			return new URLContext(p, _parent);
		}

		internal static unsafe AVIODirEntry ptrToAVIODirEntry(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			AVIODirEntry aVIODirEntry = ((_parent != null) ? ((AVIODirEntry)_parent.GetObject((IntPtr)p)) : null);
			if (aVIODirEntry != null)
			{
				return aVIODirEntry;
			}
			return new AVIODirEntry(p, _parent);
		}

		internal unsafe AVCodecTag ptrToAVCodecTag(void* p)
		{
			return ptrToAVCodecTag(p, this);
		}

		internal unsafe AVCodecContext ptrToAVCodecContext(void* p)
		{
			return ptrToAVCodecContext(p, this);
		}

		internal unsafe AVPacket ptrToAVPacket(void* p)
		{
			return ptrToAVPacket(p, this);
		}

		internal unsafe AVInputFormat ptrToAVInputFormat(void* p)
		{
			return ptrToAVInputFormat(p, this);
		}

		internal unsafe AVOutputFormat ptrToAVOutputFormat(void* p)
		{
			return ptrToAVOutputFormat(p, this);
		}

		internal unsafe AVIOContext ptrToAVIOContext(void* p)
		{
			return ptrToAVIOContext(p, this);
		}

		internal unsafe AVProgram ptrToAVProgram(void* p)
		{
			return ptrToAVProgram(p, this);
		}

		internal unsafe AVChapter ptrToAVChapter(void* p)
		{
			return ptrToAVChapter(p, this);
		}

		internal unsafe AVStream ptrToAVStream(void* p)
		{
			return ptrToAVStream(p, this);
		}

		internal unsafe URLProtocol ptrToURLProtocol(void* p)
		{
			return ptrToURLProtocol(p, this);
		}

		internal unsafe URLContext ptrToURLContext(void* p)
		{
			return ptrToURLContext(p, this);
		}

		internal unsafe AVIODirEntry ptrToAVIODirEntry(void* p)
		{
			return ptrToAVIODirEntry(p, this);
		}

		internal static unsafe SwsVector ptrToSwsVector(void* p, AVBase _parent)
		{
			if (p == null)
			{
				return null;
			}
			SwsVector swsVector = ((_parent != null) ? ((SwsVector)_parent.GetObject((IntPtr)p)) : null);
			if (swsVector != null)
			{
				return swsVector;
			}
			return new SwsVector(p, _parent);
		}

		/// <summary>
		/// Looks up p among this wrapper's children and builds a SwsVector with this wrapper as
		/// parent on a miss.
		/// </summary>
		internal unsafe SwsVector ptrToSwsVector(void* p)
		{
			return ptrToSwsVector(p, this);
		}
	}
}
