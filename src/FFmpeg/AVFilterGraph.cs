/*
 * Wraps a native filter graph: option-backed properties go through the AVOptions interface, flags
 * sets automatic format conversion, and the methods forward to libavfilter graph calls, returning
 * statuses as AVRESULT. Short overloads fill in defaults (IntPtr.Zero for the log context or
 * opaque value, null args) and delegate to the fullest overload. Each string argument is copied to
 * unmanaged memory and freed in a finally block, and the dump string returned by native code is
 * copied and then released with av_free. AVFiltersArray exposes the graph's filter contexts
 * through a native count pointer, with an enumerator that reads the count again on each step.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace FFmpeg
{
public unsafe partial class AVFilterGraph : AVBase {

public AVClass av_class {
	get {
		unsafe {
			global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
			return ptrToAVClass(__this->av_class, this);
		}
	}
}
/// <summary>
/// Write-only: the value is set through the options API on the native graph under the name
/// scale_sws_opts, with AVOptSearch.None.
/// </summary>
public string scale_sws_opts {
	set {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		ptrToAVOptions(__this, this).set("scale_sws_opts", value, AVOptSearch.None);
	}
}

/// <summary>
/// Reads and writes the option named aresample_swr_opts, the same option that the
/// aresample_swr_opts property sets.
/// </summary>
public string resample_lavr_opts {
	get {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		string retval;
		ptrToAVOptions(__this, this).get("aresample_swr_opts", AVOptSearch.None, out retval);
		return retval;
	}
	set {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		ptrToAVOptions(__this, this).set("aresample_swr_opts", value, AVOptSearch.None);
	}
}
internal AVFilterExecuteDelegate m_pExecute=null;
public AVFilterExecuteDelegate execute {
	// The getter takes the lock on this graph object before reading the delegate field.
	get { lock (this) { return m_pExecute; } }
}
public string aresample_swr_opts {
	set {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		ptrToAVOptions(__this, this).set("aresample_swr_opts", value, AVOptSearch.None);
	}
}
/// <summary>
/// Write-only: the enum value is cast to uint and handed to avfilter_graph_set_auto_convert.
/// </summary>
public AVFilterAutoConvert flags {
	set {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		avfilter_graph_set_auto_convert(__this, (uint)value);
	}
}
internal AVFilterActionDelegate m_pAction=null;
internal IntPtr m_pOpaque;
internal IntPtr m_pExecuteNative;
internal System.Runtime.InteropServices.GCHandle m_ThisPtr;

public AVRESULT CreateFilter (out AVFilterContext context, AVFilter filter, string name, string args) { return CreateFilter(out context, filter, name, args, IntPtr.Zero); }

public AVRESULT CreateFilter (out AVFilterContext context, AVFilter filter, string name) { return CreateFilter(out context, filter, name, null, IntPtr.Zero); }

/// <summary>
/// The status code is dropped here, so callers see only the context left in the out parameter.
/// </summary>
public AVFilterContext CreateFilter (AVFilter filter, string name) { AVFilterContext context=null; CreateFilter(out context, filter, name, null, IntPtr.Zero); return context; }

public AVFilterContext GetFilter (string name) {
	unsafe {
	sbyte *name_ = null;
	AVFilterContext retval=null;
	try {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		IntPtr name_ptr=AllocString(name); name_=(sbyte*)name_ptr;
		// The context wrapper gets this graph as parent; the name buffer is freed after the lookup
		// whether it succeeds or throws.
		retval=ptrToAVFilterContext(avfilter_graph_get_filter(__this, name_), this);
		return retval;
	} finally {
		FreeMemory((IntPtr)name_);
	}}
}

public AVRESULT Config () { return Config(IntPtr.Zero); }

public AVRESULT Config (IntPtr log_ctx) {
	unsafe {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		// log_ctx goes through as an untyped pointer; the parameterless overload passes
		// IntPtr.Zero.
		AVRESULT retval=new AVRESULT(avfilter_graph_config(__this, (void *)log_ctx));
		return retval;
	}
}

public AVRESULT Parse (string filters, AVFilterInOut inputs, AVFilterInOut outputs, IntPtr log_ctx) {
	unsafe {
	sbyte *filters_ = null;
	try {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		IntPtr filters_ptr=AllocString(filters); filters_=(sbyte*)filters_ptr;
		// A null inputs or outputs wrapper becomes a null native pointer; the native call takes
		// inputs before outputs, the reverse of the order the pointers are built here.
		global::AVFilterInOut *outputs_=(outputs==null ? null : (global::AVFilterInOut *)outputs._Pointer);
		global::AVFilterInOut *inputs_=(inputs==null ? null : (global::AVFilterInOut *)inputs._Pointer);
		AVRESULT retval=new AVRESULT(avfilter_graph_parse(__this, filters_, inputs_, outputs_, (void*)log_ctx));
		return retval;
	} finally {
		FreeMemory((IntPtr)filters_);
	}}
}

public AVRESULT Parse (string filters, AVFilterInOut inputs, AVFilterInOut outputs) { return Parse(filters, inputs, outputs, IntPtr.Zero); }

public AVRESULT ParsePtr (string filters, AVFilterInOut inputs, AVFilterInOut outputs) { return ParsePtr(filters, inputs, outputs, IntPtr.Zero); }

public AVRESULT ParsePtr2 (string filters, out AVFilterInOut inputs, out AVFilterInOut outputs) { return ParsePtr2(filters, out inputs, out outputs, IntPtr.Zero); }

public AVRESULT SendCommand (string target, string cmd, string arg, IntPtr res, int res_len, AVFilterCmdFlags flags) {
	unsafe {
	sbyte *target_ = null, cmd_ = null, arg_ = null;
	try {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		IntPtr target_ptr=AllocString(target); target_=(sbyte*)target_ptr;
		IntPtr cmd_ptr=AllocString(cmd); cmd_=(sbyte*)cmd_ptr;
		IntPtr arg_ptr=AllocString(arg); arg_=(sbyte*)arg_ptr;
		// All three copied strings are freed in finally; res is a caller-owned buffer of res_len
		// bytes that the native call writes into, passed without copying.
		AVRESULT retval=new AVRESULT(avfilter_graph_send_command(__this, target_, cmd_, arg_, (sbyte*)res, res_len, (int)flags));
		return retval;
	} finally {
		FreeMemory((IntPtr)target_); FreeMemory((IntPtr)cmd_); FreeMemory((IntPtr)arg_);
	}}
}

public AVRESULT QueueCommand (string target, string cmd, string arg, AVFilterCmdFlags flags, double ts) {
	unsafe {
	sbyte *target_ = null, cmd_ = null, arg_ = null;
	try {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		IntPtr target_ptr=AllocString(target); target_=(sbyte*)target_ptr;
		IntPtr cmd_ptr=AllocString(cmd); cmd_=(sbyte*)cmd_ptr;
		IntPtr arg_ptr=AllocString(arg); arg_=(sbyte*)arg_ptr;
		// ts is the timestamp at which the graph runs the queued command, passed as a double.
		AVRESULT retval=new AVRESULT(avfilter_graph_queue_command(__this, target_, cmd_, arg_, (int)flags, ts));
		return retval;
	} finally {
		FreeMemory((IntPtr)target_); FreeMemory((IntPtr)cmd_); FreeMemory((IntPtr)arg_);
	}}
}

public string Dump (string options) {
	unsafe {
	sbyte *retval=null, options_ = null;
	try {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		IntPtr options_ptr=AllocString(options); options_=(sbyte*)options_ptr;
		// The native dump string is copied into a managed string before the finally block releases
		// it with av_free; a null result returns null, and the options buffer is freed in the same
		// finally.
		retval=avfilter_graph_dump(__this, options_);
		return (retval==null ? null : new string(retval));
	} finally {
		if (retval!=null) av_free((void *)retval);
		FreeMemory((IntPtr)options_);
	}}
}

public string Dump () { return Dump(null); }

public AVRESULT RequestOldest () {
	unsafe {
		global::AVFilterGraph *__this=(global::AVFilterGraph *)m_pPointer;
		// Asks the graph to request a frame on its oldest sink link; the status comes back as an
		// AVRESULT.
		AVRESULT retval=new AVRESULT(avfilter_graph_request_oldest(__this));
		return retval;
	}
}

public partial class AVFiltersArray : AVBase, IEnumerable, IEnumerable<AVFilterContext>
{

internal AVFiltersArray (void* _pointer, AVBase _parent)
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

public unsafe AVFilterContext[] ToArray ()
{
	List<AVFilterContext> aryItems=new List<AVFilterContext>();
	for (int nInd=0; nInd<Count; nInd++)
	{ aryItems.Add(this[nInd]); }
	// Empty returns null, as in the other filter arrays.
	return (aryItems.Count==0 ? null : aryItems.ToArray());
}

public IEnumerator GetEnumerator () { return new AVFiltersEnumerator(this); }

public virtual IEnumerator<AVFilterContext> GetEnumeratorGeneric () { return new AVFiltersEnumerator(this); }
System.Collections.Generic.IEnumerator<AVFilterContext> System.Collections.Generic.IEnumerable<AVFilterContext>.GetEnumerator () { return GetEnumeratorGeneric(); }

private class AVFiltersEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<AVFilterContext> {

protected int m_nIndex;
protected AVFiltersArray m_pArray;

public AVFiltersEnumerator (AVFiltersArray _array)
{
	m_nIndex=-1;
	m_pArray=_array;
}

[return: MarshalAs(UnmanagedType.U1)]
public virtual bool MoveNext ()
{
	unsafe {
		int nCount;
		// Reads the native count again each step; a null count pointer stops enumeration at once.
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

public virtual AVFilterContext Current
{
	get
	{
		// Reading Current first performs the initial MoveNext itself, and returns null when there
		// are no filters.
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
}
}
