/*
 * Wraps one native filter input/output entry and exposes its name, stored as the first pointer in
 * the native struct.
 */
using System;

namespace FFmpeg
{
public unsafe class AVFilterInOut : AVBase {

internal AVFilterInOut (void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

/* unique name */
public string name {
	get {
		sbyte *name_=*(sbyte **)m_pPointer;
		return (name_==null ? null : new string(name_));
	}
	set {
		sbyte *value_=null;
		try {
			IntPtr value_ptr=AllocString(value);
			value_=(sbyte *)value_ptr;
			// The old name is freed and its slot set to null, then a copy made by av_strdup is
			// stored.
			av_freep((void *)m_pPointer);
			*(sbyte **)m_pPointer=av_strdup(value_);
		} finally {
			FreeMemory((IntPtr)value_);
		}
	}
}

}
}
