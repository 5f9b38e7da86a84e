/*
 * Wraps a native buffer-sink parameter block and exposes its pixel format list as a collection
 * that can be edited. The constructor builds the AVPixelFormats wrapper once from the native
 * pixel_fmts pointer and keeps it for the pixel_fmts property. Edits go through Add, Remove and
 * RemoveAll, and the +, -, += and -= operators all change the collection and return that same
 * instance. RemoveAll bumps a version counter, and each enumerator copies that counter when it
 * resets.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace FFmpeg
{
public partial class AVBufferSinkParams : AVBase {

internal unsafe AVBufferSinkParams (void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{ bool bDone=false; try {
	// A null native pointer leaves m_Formats null, so pixel_fmts returns null; bDone is set first
	// so the finally block does not dispose.
	if (_pointer==null) { bDone=true; return; }
	// If building the wrapper throws, bDone stays false and the finally block disposes the base
	// object, so a half-built instance does not keep its native reference.
	AVBufferSinkParams.AVPixelFormats clsPixelFormats=ptrToAVPixelFormats(((global::AVBufferSinkParams*)_pointer)->pixel_fmts, this);
	m_Formats=clsPixelFormats;
	bDone=true;
} finally { if (!bDone) base.Dispose(true); }}
protected AVBufferSinkParams.AVPixelFormats m_Formats;
public AVBufferSinkParams.AVPixelFormats pixel_fmts {
	get { return m_Formats; }
}

public partial class AVPixelFormats : AVBase, IEnumerable, IEnumerable<AVPixelFormat>
{

internal unsafe AVPixelFormats (void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

bool m_bReadOnly=false; public bool ReadOnly { [return: MarshalAs(UnmanagedType.U1)] get { return m_bReadOnly; }}

int m_nVersion=0;
int m_nAllocated=0;

[return: MarshalAs(UnmanagedType.U1)]
public bool Add (AVPixelFormat[] formats)
 {
 // Null gives false; otherwise the result is true when at least one single Add reports true, so
 // two formats where only the second is added still return true.
 if (formats==null) return false;
 int nRes=0;
 int nInd;
 for (nInd=0; nInd<formats.Length; nInd++)
 {
  AVPixelFormat clsPixelFormat=formats[nInd];
  if (Add(clsPixelFormat)==true) nRes++;
 }
 return (nRes>0);
}

[return: MarshalAs(UnmanagedType.U1)]
public bool Remove (AVPixelFormat[] formats)
 {
 // Same counting as the array Add: null gives false, and one successful single Remove is enough
 // for true.
 if (formats==null) return false;
 int nRes=0;
 int nInd;
 for (nInd=0; nInd<formats.Length; nInd++)
 {
  AVPixelFormat clsPixelFormat=formats[nInd];
  if (Remove(clsPixelFormat)==true) nRes++;
 }
 return (nRes>0);
}

[return: MarshalAs(UnmanagedType.U1)]
public unsafe bool RemoveAll ()
 { lock (this) {
 AVPixelFormat *format=(AVPixelFormat *)m_pPointer;
 // If the first slot already holds AV_PIX_FMT_NONE the list is already empty, so it returns true
 // without writing memory or changing the version.
 if (format!=null && (*(AVPixelFormat *)format)==AVPixelFormat.AV_PIX_FMT_NONE) return true;
 // Room for one entry must exist before the terminator is written; if EnsureAllocatedPointer fails
 // nothing changes and false is returned.
 if (false==EnsureAllocatedPointer(1)) return false;
 *(AVPixelFormat *)m_pPointer=AVPixelFormat.AV_PIX_FMT_NONE;
 // Writing AV_PIX_FMT_NONE into the first slot empties the list in place, and the version bump
 // records that change.
 m_nVersion++;
 return true;
}}

[SpecialName]
public AVBufferSinkParams.AVPixelFormats op_AdditionAssignment (AVPixelFormat[] formats)
 { this.Add(formats); return this; }

[SpecialName]
public AVBufferSinkParams.AVPixelFormats op_AdditionAssignment (AVPixelFormat format)
 { this.Add(format); return this; }

[SpecialName]
public AVBufferSinkParams.AVPixelFormats op_SubtractionAssignment (AVPixelFormat[] formats)
 { this.Remove(formats); return this; }

[SpecialName]
public AVBufferSinkParams.AVPixelFormats op_SubtractionAssignment (AVPixelFormat format)
 { this.Remove(format); return this; }

/// <summary>
/// Unlike a usual operator+, this changes target itself and returns it, so a + f also changes a.
/// </summary>
public static AVBufferSinkParams.AVPixelFormats operator+ (AVBufferSinkParams.AVPixelFormats target, AVPixelFormat[] formats)
 { target.Add(formats); return target; }

public static AVBufferSinkParams.AVPixelFormats operator+ (AVBufferSinkParams.AVPixelFormats target, AVPixelFormat format)
 { target.Add(format); return target; }

public static AVBufferSinkParams.AVPixelFormats operator- (AVBufferSinkParams.AVPixelFormats target, AVPixelFormat[] formats)
 { target.Remove(formats); return target; }

public static AVBufferSinkParams.AVPixelFormats operator- (AVBufferSinkParams.AVPixelFormats target, AVPixelFormat format)
 { target.Remove(format); return target; }

public AVPixelFormat[] ToArray ()
 { lock (this) {
 // Copying happens under the lock; an empty list yields a zero-length array, not null.
 List<AVPixelFormat> clsFormats=new List<AVPixelFormat>();
 for (int nInd=0; nInd<this.Count; nInd++)
 {
  AVPixelFormat format=this[nInd];
  clsFormats.Add(format);
 }
 AVPixelFormat[] aryResult=clsFormats.ToArray();
 return aryResult;
}}

public IEnumerator GetEnumerator () { return new AVPixelFormatsEnumerator(this); }

public virtual IEnumerator<AVPixelFormat> GetEnumeratorGeneric () { return new AVPixelFormatsEnumerator(this); }
/// <summary>
/// The generic interface goes through the virtual GetEnumeratorGeneric so a subclass can replace
/// the generic enumerator.
/// </summary>
System.Collections.Generic.IEnumerator<AVPixelFormat> System.Collections.Generic.IEnumerable<AVPixelFormat>.GetEnumerator () { return GetEnumeratorGeneric(); }

private partial class AVPixelFormatsEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<AVPixelFormat> {

internal int m_nVersion;
internal int m_nIndex;
internal AVPixelFormats m_pFormats;

public AVPixelFormatsEnumerator (AVPixelFormats _array)
 {
 m_pFormats=_array;
 Reset();
}

public virtual void Reset ()
 { lock (m_pFormats) {
 AVPixelFormats clsFormats=m_pFormats;
 m_nVersion=clsFormats.m_nVersion;
 m_nIndex=-1;
}}

object System.Collections.IEnumerator.Current { get { return this.Current; } }

protected virtual void	Dispose ([MarshalAs(UnmanagedType.U1)] bool _disposing)
{ }

public void Dispose () { Dispose(true); System.GC.SuppressFinalize(this); }

}

}
}
}
