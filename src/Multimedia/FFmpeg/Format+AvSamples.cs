using System;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Encapsulates reference to audio data represented as <see cref="short"/> values.
   /// </summary>
   public class AvSamples
   {
      /// <summary>
      /// Selects which of the four arrays holds the data; each constructor sets exactly one array,
      /// and the others stay null.
      /// </summary>
      private AudioFormat format;
      private byte[] byteSamples;
      private short[] shortSamples;
      private int[] intSamples;
      private float[] floatSamples;
      private int channels;
      private int sampleRate;
      private int bitsPerSample;

      /// <summary>
      /// Gets the count of audio samples per channel.
      /// </summary>
      public int Count
      {
	 get
	 {
	    // Returns the length of whichever array the format selects, with no division by the
	    // channel count. Unknown formats, including None, give 0.
	    switch (format)
	    {
	       case AudioFormat.Unsigned8:
		  return byteSamples.Length;

	       case AudioFormat.Signed16:
		  return shortSamples.Length;

	       // Both 24-bit and 32-bit samples are stored one per int.
	       case AudioFormat.Signed24:
	       case AudioFormat.Signed32:
		  return intSamples.Length;

	       case AudioFormat.Float:
		  return floatSamples.Length;

	       default:
		  return 0;
	    }
	 }
      }

      /// <summary> Gets the format of this audio samples </summary>
      public AudioFormat Format
      {
	 get { return format; }
      }

      /// <summary>
      /// Gets associated <see cref="short"/> audio samples.
      /// </summary>
      public short[] ShortSamples
      {
	 get { return shortSamples; }
      }

      /// <summary>
      /// Gets sample rate.
      /// </summary>
      public int SampleRate
      {
	 get { return sampleRate; }
      }

      /// <summary>
      /// Gets the number of associated audio channels.
      /// </summary>
      public int Channels
      {
	 get { return channels; }
      }

      /// <summary>
      /// Gets the number of bits per sample.
      /// </summary>
      public int BitsPerSample
      {
	 get
	 {
	    switch (format)
	    {
	       case AudioFormat.Unsigned8:
		  return 8;

	       case AudioFormat.Signed16:
		  return 16;

	       // Reports 24 even though each sample occupies a 32-bit int in memory.
	       case AudioFormat.Signed24:
		  return 24;

	       // Float also reports 32 because samples are single-precision floats.
	       case AudioFormat.Signed32:
	       case AudioFormat.Float:
		  return 32;

	       default:
		  return 0;
	    }
	 }
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvSamples"/> with normalized float samples.
      /// </summary>
      /// <param name="samples"> The normalized float sample.</param>
      /// <param name="channels"> Number of channels.</param>
      /// <param name="samplerate"> The sample rate.</param>
      public AvSamples(float[] samples, int channels, int samplerate)
      {
	 format = AudioFormat.Float;
	 // The caller's array is kept by reference, so later changes to it show through this instance.
	 floatSamples = samples;
	      this.channels = channels;
	     this.sampleRate = samplerate;
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvSamples"/> with signed integer format.
      /// </summary>
      /// <param name="samples"> An array represents the associated audio samples.</param>
      /// <param name="channels"> Amount of represented audio channels.</param>
      /// <param name="samplerate"> The sample rate.</param>
      /// <param name="format"> No description.</param>
      public AvSamples(int[] samples, int channels, int samplerate, AudioFormat format)
      {
	 // The caller must pass Signed24 or Signed32, because Count and BitsPerSample pick the backing
	 // array by this value.
	 this.format = format;
	 intSamples = samples;
	 this.sampleRate = samplerate;
	 this.channels = channels;
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvSamples"/> with signed 16 bits integer format.
      /// </summary>
      /// <param name="samples"> An array that represents the associated audio samples.</param>
      /// <param name="channels"> Amount of represented audio channels.</param>
      /// <param name="samplerate"> The sample rate.</param>
      public AvSamples(short[] samples, int channels, int samplerate)
      {
	 format = AudioFormat.Signed16;
	 shortSamples = samples;
	 this.channels = channels;
	 this.sampleRate = samplerate;
      }

      /// <summary>
      /// Initializes an instance of <see cref="AvSamples"/> with unsigned 8 bits integer format.
      /// </summary>
      /// <param name="samples"> An array that represents the associated audio samples.</param>
      /// <param name="channels"> Amount of represented audio channels.</param>
      /// <param name="samplerate"> The sample rate.</param>
      public AvSamples(byte[] samples, int channels, int samplerate)
      {
	 format = AudioFormat.Unsigned8;
	 byteSamples = samples;
	 this.channels = channels;
	 this.sampleRate = samplerate;
      }

      /// <summary>
      /// Gets a <see cref="AvSamples"/> that is constructed from a part of this samples.
      /// </summary>
      /// <param name="start"> The index of the first sample of the part.</param>
      /// <param name="length"> The number of samples in the part.</param>
      public AvSamples GetSamples(int start, int length)
      {
	 // Reads shortSamples, so this only works on Signed16 data. Indices count array entries, not
	 // frames: start 100 and length 50 copy entries 100 to 149. Array.Copy throws if that range
	 // runs past the source.
	 var newSamples = new short[length];
	 Array.Copy(this.shortSamples, start, newSamples, 0, length);

	 return new AvSamples(newSamples,
	       this.channels, this.sampleRate);
      }

      /// <summary>
      /// Adds two AvSamples together.
      /// </summary>
      /// <param name="left"> An AvSamples.</param>
      /// <param name="right"> The other AvSamples.</param>
      public static AvSamples operator +(AvSamples left, AvSamples right)
      {
	 // Joining requires the same format, channel count and sample rate on both sides, and only
	 // Signed16 is supported.
	 if (left.format != right.format ||
	       left.channels != right.channels ||
	       left.sampleRate != right.sampleRate)
	    throw new ArgumentException();

	 if (left.format != AudioFormat.Signed16)
	    throw new ArgumentException();

	 // Builds a new array with left first, then right: 300 entries plus 200 entries give 500.
	 // Neither input is changed.
	 var newSamples = new short[left.Count + right.Count];

	 Array.Copy(left.shortSamples, newSamples, left.Count);
	 Array.Copy(right.shortSamples, 0, newSamples, left.Count, right.Count);

	 return new AvSamples(newSamples, left.channels, left.sampleRate);
      }
   }

   /// <summary>
   /// Defines the format of an audio sample.
   /// </summary>
   public enum AudioFormat
   {
      Float = 4,

      Signed32 = 3,

      Signed24 = 2,

      Signed16 = 1,

      Unsigned8 = 0,

      /// <summary>
      /// The unchecked cast makes None equal to -1.
      /// </summary>
      None = unchecked((int)0xffffffff)
   }
}
