/*
 * Wraps a native hardware acceleration descriptor, giving its name and a readable string that
 * falls back to the base text when the pointer is null or the name is empty. The instance Next
 * forwards to the static Next overload.
 */
namespace FFmpeg
{
	#region AVHWAccel
	public unsafe partial class AVHWAccel : AVBase
	{
		#region Internal Constructors
		internal AVHWAccel(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVHWAccel Methods
		public override string ToString()
		{
			if (av_ptr != null)
			{
				string szValue = sbytePtrTostringNUL(av_ptr->name);
				if (!string.IsNullOrEmpty(szValue))
					return "[ AVHWAccel ] \"" + szValue + "\"";
			}
			return base.ToString();
		}
		#endregion

		#region AVHWAccel Properties
		public string name { get { return sbytePtrTostringNUL(av_ptr->name); } }
		#endregion

		#region AVHWAccel Methods
		public AVHWAccel Next() { return AVHWAccel.Next(this); }
		#endregion
	}
	#endregion
}
