namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Defines an input format.
   /// </summary>
   public class AvInputFormat : AvFunctionPointer<AVInputFormat>
   {
      /// <summary>
      /// Initializes an instance of <see cref="AvInputFormat"/>.
      /// </summary>
      /// <param name="format"> A pointer that points to an existing AVInputFormat.</param>
      public unsafe AvInputFormat(AVInputFormat* format)
	 :base(format)
      { }
   }
}
