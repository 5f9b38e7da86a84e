/*
 * Wraps a native filter link, exposing its source filter context and forwarding filter insertion
 * to libavfilter.
 */
namespace FFmpeg
{
public unsafe class AVFilterLink : AVBase {

internal AVFilterLink(void *_pointer, AVBase _parent)
	:
	base(_pointer, _parent)
{}

/* source filter */
public AVFilterContext src {
	get {
		unsafe {
			global::AVFilterLink *src_ = (global::AVFilterLink *)m_pPointer;
			return ptrToAVFilterContext(src_->src, this);
		}
	}
}

public AVRESULT InsertFilter (AVFilterContext filt, int filt_srcpad_idx, int filt_dstpad_idx) {
	unsafe {
		global::AVFilterLink *__this = (global::AVFilterLink *)m_pPointer;
		global::AVFilterContext *filt_ = (global::AVFilterContext *)filt._Pointer;
		// Pad indices are cast to uint before avfilter_insert_filter places filt on this link
		// using those pads.
		AVRESULT retval=new AVRESULT(avfilter_insert_filter(__this, filt_, (uint)filt_srcpad_idx, (uint)filt_dstpad_idx));
		return retval;
	}
}

}
}
