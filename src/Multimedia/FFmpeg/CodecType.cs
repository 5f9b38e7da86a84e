namespace Multimedia.FFmpeg
{
	/// <summary>
	/// Defines the codec types.
	/// </summary>
	public enum CodecType
	{
		/// <summary>
		/// Video
		/// </summary>
		Video,
		/// <summary>
		/// Audio
		/// </summary>
		Audio,
		/// <summary>
		/// Data
		/// </summary>
		Data,
		/// <summary>
		/// Subtitle
		/// </summary>
		Subtitle,
		/// <summary>
		/// NB equals the count of real stream kinds, 4, because the four members before it are
		/// numbered 0 to 3 in order.
		/// </summary>
		NB,
		/// <summary>
		/// Unknown is set to -1 so it stays clear of the counted range and does not move NB.
		/// </summary>
		Unknown = -1
	}
}
