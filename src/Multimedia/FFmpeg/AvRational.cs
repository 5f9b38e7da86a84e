namespace Multimedia.FFmpeg
{
   /// <summary>
   /// This class represents a AVRational value.
   /// </summary>
   public class AvRational : AvFunctionPointer<AVRational>
   {
      /// <summary>
      /// Initialize an instance of <see cref="AvRational"/>.
      /// </summary>
      /// <param name="handle">A pointer that points to an existing AVRational.</param>
      public unsafe AvRational(AVRational* handle)
	 : base(handle)
      { }

      /// <summary>
      /// Gets or sets the numerator of this rational.
      /// </summary>
      public unsafe int Numerator
      {
	 // The getters and setters go straight to the native struct, so a change here changes the
	 // context or stream that owns it.
	 get { return Handle->Numerator; }
	 set { Handle->Numerator = value; }
      }

      /// <summary>
      /// Gets or sets the denominator of this rational.
      /// </summary>
      public unsafe int Denominator
      {
	 get { return Handle->Denominator; }
	 set { Handle->Denominator = value; }
      }

      /// <summary>
      /// Gets an int32 value that presents the rational in milliseconds.
      /// </summary>
      public unsafe int Milliseconds
      {
	 // Single-precision division truncated toward zero: 1/25 gives 40 and 1/3 gives 333.
	 get { return (int)(((float)Handle->Numerator / (float)Handle->Denominator) * 1000.0f); }
      }

      /// <summary>
      /// Converts this rational to a plain old AvRational (in unmanaged memory).
      /// </summary>
      /// <param name="t"> The AvRational to be returned. </param>
      public unsafe AVRational* op_Explicit(AVRational* t)
      {
	 // Copies into caller-supplied memory and returns that same pointer, so t must point to a
	 // writable AVRational.
	 t->Numerator = Handle->Numerator;
	 t->Denominator = Handle->Denominator;
	 return t;
      }
   }
}
