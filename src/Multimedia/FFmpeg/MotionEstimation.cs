namespace Multimedia.FFmpeg
{
	/// <summary>
	/// Defines values for motion estimation methods.
	/// </summary>
	public enum MotionEstimation
	{
		/// <summary>
		/// This is the only member, so it takes the value 0, which is also the default of an
		/// uninitialized field of this type.
		/// </summary>
		Zero	
	}
}
