/*
 * Wraps a native bitstream filter context and exposes its private data pointer as an IntPtr,
 * without interpreting what it points to.
 */
using System;

namespace FFmpeg
{
	#region AVBitStreamFilterContext
	public unsafe partial class AVBitStreamFilterContext : AVBase
	{
		#region Internal Constructors
		internal AVBitStreamFilterContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVBitStreamFilterContext Properties
		public IntPtr priv_data { get { return (IntPtr)av_ptr->priv_data; } }
		#endregion
	}
	#endregion
}
