using System;
using System.Runtime.InteropServices;

namespace FFmpeg
{
	public unsafe partial class AVCodecDescriptor
	{
		#region Methods
		/// <summary>
		/// The mime type at index, or null past the end of the list (or with no list).
		/// </summary>
		internal string GetMimeType(int index)
		{
			sbyte** types = ((AVCodecDescriptorUnmanaged*)m_pPointer)->mime_types;
			if (types == null || index < 0)
				return null;
			for (int i = 0; i < index; i++)
				if (types[i] == null)
					return null;
			return types[index] != null ? new string(types[index]) : null;
		}

		/// <summary>
		/// The profile at index, or null at the FF_PROFILE_UNKNOWN entry that ends the list (or
		/// with no list).
		/// </summary>
		internal AVProfile GetProfile(int index)
		{
			global::AVProfile* profiles = ((AVCodecDescriptorUnmanaged*)m_pPointer)->profiles;
			if (profiles == null || index < 0)
				return null;
			for (int i = 0; i <= index; i++)
				if (profiles[i].profile == (int)Profile.UNKNOWN)
					return null;
			return ptrToAVProfile(&profiles[index]);
		}
		#endregion

		#region Native
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		private static extern AVCodecDescriptorUnmanaged* avcodec_descriptor_next(AVCodecDescriptorUnmanaged* prev);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		private static extern AVCodecDescriptorUnmanaged* avcodec_descriptor_get(int id);
		[DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
		private static extern AVCodecDescriptorUnmanaged* avcodec_descriptor_get_by_name(sbyte* name);
		#endregion
	}
}
