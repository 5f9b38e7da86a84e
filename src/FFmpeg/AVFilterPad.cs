/*
 * Wraps a native pad array and reads the name and media type of pad m_nIndex through libavfilter
 * calls; ToString shows the name when there is one.
 */
using System;

namespace FFmpeg
{
public class AVFilterPad : AVBase {

internal unsafe AVFilterPad(void* _pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

public string name {
	get {
		unsafe {
			sbyte* retval = avfilter_pad_get_name((global::AVFilterPad*)m_pPointer, m_nIndex);
			return retval == null ? null : new string(retval);
		}
	}
}
/// <summary>
/// Nothing in this class assigns it, so both lookups use index 0.
/// </summary>
int m_nIndex;

public AVMediaType type {
	get {
		unsafe {
			return (AVMediaType)avfilter_pad_get_type((global::AVFilterPad*)m_pPointer, m_nIndex);
		}
	}
}

public override unsafe string ToString () {
	// A null pointer or an empty name falls back to the default type name.
	if (m_pPointer == null) return base.ToString();
	string strValue=name;
	if (!String.IsNullOrEmpty(strValue)) return strValue;
	return base.ToString ();
}

}
}
