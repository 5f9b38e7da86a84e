/*
 * Lets a filter be appended to the list by name alone, passing a null option dictionary.
 */
namespace FFmpeg
{
	#region AVBSFList
	public unsafe partial class AVBSFList : AVBase
	{
		#region AVBSFList Methods
		public AVRESULT Append(string bsf_name) { return Append(bsf_name, (AVDictionary)null); }
		#endregion
	}
	#endregion
}
