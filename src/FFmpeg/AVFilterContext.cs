/*
 * Wraps a native filter context: av_class reads its class pointer, and the instance methods
 * forward to libavfilter calls on the wrapped pointer, returning the native int status as an
 * AVRESULT. Strings passed to native code are copied into unmanaged buffers with AllocString and
 * released with FreeMemory in finally blocks, so they are freed even when the call throws. The
 * nested AVFilterLinkArray and AVFilterPadArray read their length through a native count pointer,
 * and their enumerators read that count again on every step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FFmpeg
{
public partial class AVFilterContext : AVBase {

internal unsafe AVFilterContext (void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

public AVClass av_class {
	get {
		unsafe {
			global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
			return ptrToAVClass(__this->av_class, this);
		}
	}
}

public partial class AVFilterLinkArray : AVBase, IEnumerable, IEnumerable<AVFilterLink>
{

internal unsafe AVFilterLinkArray (void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

internal unsafe uint* m_pnCount;

public int Count
{
	get
	{
		unsafe {
			uint* count=m_pnCount;
			// A null count pointer reads as zero; the native unsigned count is cast to int.
			return (count==null ? 0 : (int)*count);
		}
	}
}

public unsafe AVFilterLink[] ToArray ()
{
	List<AVFilterLink> aryItems=new List<AVFilterLink>();
	for (int nInd=0; nInd<Count; nInd++)
	{ aryItems.Add(this[nInd]); }
	// An empty array returns null rather than a zero-length array, so callers must check for null.
	return (aryItems.Count==0 ? null : aryItems.ToArray());
}

public System.Collections.IEnumerator GetEnumerator () { return new AVFilterLinkEnumerator(this); }

public virtual System.Collections.Generic.IEnumerator<AVFilterLink> GetEnumeratorGeneric () { return new AVFilterLinkEnumerator(this); }
System.Collections.Generic.IEnumerator<AVFilterLink> System.Collections.Generic.IEnumerable<AVFilterLink>.GetEnumerator () { return GetEnumeratorGeneric(); }

private class AVFilterLinkEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<AVFilterLink> {

protected int m_nIndex;
protected AVFilterLinkArray m_pLinkArray;

public AVFilterLinkEnumerator (AVFilterLinkArray _array)
{
	m_nIndex=-1;
	m_pLinkArray=_array;
}

[return: MarshalAs(UnmanagedType.U1)]
public virtual bool MoveNext ()
{
	unsafe {
		int nCount;
		// The count is read again on every call, so the enumeration follows a count that changes
		// between steps; with 3 links the index moves -1, 0, 1, 2, and the fourth call returns
		// false because 2 is not below 3-1.
		uint* count=m_pLinkArray.m_pnCount;
		nCount=(count==null ? 0 : (int)*count);
		if (m_nIndex<nCount-1)
		{
			m_nIndex++;
			return true;
		}
		return false;
	}
}

public virtual AVFilterLink Current
{
	get
	{
		// Reading Current before any MoveNext advances to index 0 itself, so a later MoveNext
		// moves on to index 1; with zero links it returns null.
		if (m_nIndex<0)
		{
			if (!MoveNext()) return null;
		}
		return m_pLinkArray[m_nIndex];
	}
}

public virtual void Reset () { m_nIndex=-1; }

object System.Collections.IEnumerator.Current { get { return this.Current; } }

protected virtual void	Dispose ([MarshalAs(UnmanagedType.U1)] bool _disposing)
{ }

public void Dispose () { Dispose(true); System.GC.SuppressFinalize(this); }

}

}

public partial class AVFilterPadArray : AVBase, IEnumerable, IEnumerable<AVFilterPad>
{

internal unsafe AVFilterPadArray (void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

internal unsafe uint* m_pnCount;

public int Count
{
	get
	{
		unsafe {
			uint* count=m_pnCount;
			return (count==null ? 0 : (int)*count);
		}
	}
}

public unsafe AVFilterPad[] ToArray ()
{
	List<AVFilterPad> aryItems=new List<AVFilterPad>();
	for (int nInd=0; nInd<Count; nInd++)
	{ aryItems.Add(this[nInd]); }
	return (aryItems.Count==0 ? null : aryItems.ToArray());
}

public System.Collections.IEnumerator GetEnumerator () { return new AVFilterPadEnumerator(this); }

public virtual System.Collections.Generic.IEnumerator<AVFilterPad> GetEnumeratorGeneric () { return new AVFilterPadEnumerator(this); }
System.Collections.Generic.IEnumerator<AVFilterPad> System.Collections.Generic.IEnumerable<AVFilterPad>.GetEnumerator () { return GetEnumeratorGeneric(); }

private class AVFilterPadEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<AVFilterPad> {

protected int m_nIndex;
protected AVFilterPadArray m_pArray;

public AVFilterPadEnumerator (AVFilterPadArray _array)
{
	m_nIndex=-1;
	m_pArray=_array;
}

[return: MarshalAs(UnmanagedType.U1)]
public virtual bool MoveNext ()
{
	unsafe {
		int nCount;
		// Steps the same way as the link enumerator: the count is read again each call, and a null
		// count pointer ends iteration at once.
		uint* count=m_pArray.m_pnCount;
		nCount=(count==null ? 0 : (int)*count);
		if (m_nIndex<nCount-1)
		{
			m_nIndex++;
			return true;
		}
		return false;
	}
}

public virtual AVFilterPad Current
{
	get
	{
		if (m_nIndex<0)
		{
			if (!MoveNext()) return null;
		}
		return m_pArray[m_nIndex];
	}
}

public virtual void Reset () { m_nIndex=-1; }

object System.Collections.IEnumerator.Current { get { return this.Current; } }

protected virtual void	Dispose ([MarshalAs(UnmanagedType.U1)] bool _disposing)
{ }

public void Dispose () { Dispose(true); System.GC.SuppressFinalize(this); }

}

}

public AVRESULT ConfigLinks () {
	unsafe {
		global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
		AVRESULT retval=new AVRESULT(avfilter_config_links(__this));
		return retval;
	}
}

public AVRESULT ProcessCommand (string cmd, string arg, IntPtr res, int res_len, AVFilterCmdFlags flags) {
	unsafe {
	sbyte* cmd_ = null, arg_ = null;
	try {
		global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
		// Both strings are copied before the call; res goes through as a raw buffer of res_len
		// bytes for the reply, and flags are cast to int.
		IntPtr cmd_ptr=AllocString(cmd); cmd_=(sbyte*)cmd_ptr;
		IntPtr arg_ptr=AllocString(arg); arg_=(sbyte*)arg_ptr;
		AVRESULT retval=new AVRESULT(avfilter_process_command(__this, cmd_, arg_, (sbyte*)res, res_len, (int)flags));
		return retval;
	} finally {
		FreeMemory((IntPtr)cmd_);
		FreeMemory((IntPtr)arg_);
	}}
}

public AVRESULT Init () {
	unsafe {
		global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
		// Passing null args initializes the filter with no option string.
		AVRESULT retval=new AVRESULT(avfilter_init_str(__this, null));
		return retval;
	}
}

public AVRESULT Init (string args) {
	unsafe {
	sbyte* args_ = null;
	try {
		global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
		IntPtr args_ptr=AllocString(args); args_=(sbyte*)args_ptr;
		AVRESULT retval=new AVRESULT(avfilter_init_str(__this, args_));
		return retval;
	} finally {
		FreeMemory((IntPtr)args_);
	}}
}

public AVRESULT Link (AVFilterContext dst) {
	unsafe {
		global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
		global::AVFilterContext* dst_=(global::AVFilterContext*)dst._Pointer;
		// Links output pad 0 of this filter to input pad 0 of dst; a null dst throws
		// NullReferenceException when _Pointer is read.
		AVRESULT retval=new AVRESULT(avfilter_link(__this, 0, dst_, 0));
		return retval;
	}
}

public AVRESULT Link (AVFilterContext dst, int srcpad, int dstpad) {
	unsafe {
		global::AVFilterContext* __this=(global::AVFilterContext*)m_pPointer;
		global::AVFilterContext* dst_=(global::AVFilterContext*)dst._Pointer;
		// Pad indices are cast to uint, so a negative index such as -1 becomes 4294967295 before
		// it reaches avfilter_link.
		AVRESULT retval=new AVRESULT(avfilter_link(__this, (uint)srcpad, dst_, (uint)dstpad));
		return retval;
	}
}

public static AVClass GetClass () {
	unsafe {
		global::AVClass* class_=avfilter_get_class();
		// A null native class gives null; otherwise the wrapper is created with a null parent.
		AVClass retval=(class_==null ? null : new AVClass((void*)class_, null));
		return retval;
	}
}

}
}
