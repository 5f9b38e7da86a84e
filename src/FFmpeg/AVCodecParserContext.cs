/*
 * Wraps a native parser context and offers shorter Parse overloads that fill in defaults. There
 * are two families: one writes the parsed output into an AVPacket, and the other returns the
 * output pointer and size through ref arguments. Each overload forwards to the full form of its
 * own family.
 */
using System;

namespace FFmpeg
{
	#region AVCodecParserContext
	public unsafe partial class AVCodecParserContext : AVBase
	{
		#region Internal Constructors
		internal AVCodecParserContext(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVCodecParserContext Properties
		public IntPtr priv_data { get { return (IntPtr)av_ptr->priv_data; } }
		#endregion

		#region AVCodecParserContext Methods
		/// <summary>
		/// Unknown timestamps are passed as AV_NOPTS_VALUE, and the stream position is passed as 0.
		/// </summary>
		public int Parse(AVCodecContext avctx, AVPacket pkt, IntPtr buf, int buf_size)
		{
			return Parse(avctx, pkt, buf, buf_size, AV_NOPTS_VALUE, AV_NOPTS_VALUE, 0);
		}
		public int Parse(AVCodecContext avctx, ref IntPtr poutbuf, ref int poutbuf_size, IntPtr buf, int buf_size)
		{
			return Parse(avctx, ref poutbuf, ref poutbuf_size, buf, buf_size, AV_NOPTS_VALUE, AV_NOPTS_VALUE, 0);
		}

		public int Parse(AVCodecContext avctx, AVPacket pkt, IntPtr buf, int buf_size, long pos)
		{
			return Parse(avctx, pkt, buf, buf_size, AV_NOPTS_VALUE, AV_NOPTS_VALUE, pos);
		}
		public int Parse(AVCodecContext avctx, ref IntPtr poutbuf, ref int poutbuf_size, IntPtr buf, int buf_size, long pos)
		{
			return Parse(avctx, ref poutbuf, ref poutbuf_size, buf, buf_size, AV_NOPTS_VALUE, AV_NOPTS_VALUE, pos);
		}

		/// <summary>
		/// The caller's timestamps are passed through unchanged, and the position defaults to 0.
		/// </summary>
		public int Parse(AVCodecContext avctx, AVPacket pkt, IntPtr buf, int buf_size, long pts, long dts)
		{
			return Parse(avctx, pkt, buf, buf_size, pts, dts, 0);
		}
		public int Parse(AVCodecContext avctx, ref IntPtr poutbuf, ref int poutbuf_size, IntPtr buf, int buf_size, long pts, long dts)
		{
			return Parse(avctx, ref poutbuf, ref poutbuf_size, buf, buf_size, pts, dts, 0);
		}
		#endregion
	}
	#endregion
}
