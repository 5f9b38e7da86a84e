using System;

namespace FFmpeg
{
	#region AVPacket
	public unsafe partial class AVPacket : AVBase
	{
		#region Constructors
		/// <summary>
		/// An empty packet (av_packet_alloc), freed with its data by av_packet_free.
		/// </summary>
		public AVPacket() : base(LibAVCodec.av_packet_alloc(), null) { m_pFreep = &LibAVCodec.av_packet_free; }
		internal AVPacket(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion
	}
	#endregion
}
