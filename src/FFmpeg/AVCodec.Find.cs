using System;

namespace FFmpeg
{
	#region AVCodec
	public unsafe partial class AVCodec : AVBase
	{
		#region Constructors
		internal AVCodec(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region Static Methods
		/// <summary>
		/// The registered encoder for the id, or null when there is none.
		/// </summary>
		public static AVCodec FindEncoder(AVCodecID id) { LibAVCodec.RegisterAll(); return ptrToAVCodec(LibAVCodec.avcodec_find_encoder(id), null); }
		/// <summary>
		/// The registered decoder for the id, or null when there is none.
		/// </summary>
		public static AVCodec FindDecoder(AVCodecID id) { LibAVCodec.RegisterAll(); return ptrToAVCodec(LibAVCodec.avcodec_find_decoder(id), null); }
		#endregion
	}
	#endregion
}
