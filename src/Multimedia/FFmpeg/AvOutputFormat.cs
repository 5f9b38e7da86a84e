using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// Defines an output format.
   /// </summary>
   public class AvOutputFormat : AvFunctionPointer<AVOutputFormat>
   {
      internal unsafe AvOutputFormat(AVOutputFormat* context)
	 :base(context)
      { }

      /// <summary>
      /// Gets the name of the format (such as "avi", "flv", ... ).
      /// </summary>
      public unsafe string Name
      {
	 // Reads a null-terminated ANSI string straight from the native struct.
	 get { return new string(this.Handle->Name); }
      }

      /// <summary>
      /// Gets the audio codec id (such as 'AAC', 'MP3', ...).
      /// </summary>
      public unsafe CodecId AudioCodec
      {
	 get { return this.Handle->AudioCodec; }
      }

      /// <summary>
      /// Gets the video codec id (such as 'FLV1', 'H246'...).
      /// </summary>
      public unsafe CodecId VideoCodec
      {
	 get { return this.Handle->VideoCodec; }
      }

      /// <summary>
      /// Gets the full name of the format.
      /// </summary>
      public unsafe string LongName
      {
	 get { return new string(this.Handle->LongName); }
      }

      /// <summary>
      /// Gets the MIME type.
      /// </summary>
      public unsafe string MimeType
      {
	 get { return new string(this.Handle->MimeType); }
      }

      /// <summary>
      /// Gets the supported file types (extensions).
      /// </summary>
      public unsafe string[] FileTypes
      {
	 // Splits the comma-separated extension list, so "mp4,m4a" becomes two entries.
	 get { return new string(this.Handle->Extension).Split(','); }
      }

      /// <summary>
      /// Returns the format that is most suitable to the specified information.
      /// </summary>
      /// <param name="name"> Name of the format. </param>
      /// <param name="filename"> Name of the file. </param>
      /// <param name="mime"> MIME type. </param>
      public static unsafe AvOutputFormat GuessOutputFormat(string name, string filename, string mime)
      {
	 Utility.Initialize();

	 // Null or empty arguments are passed as null pointers rather than as empty native strings.
	 sbyte* nameptr = null, fileptr = null, mimeptr = null;

	 // StringToHGlobalAnsi allocates unmanaged memory, which must be released with FreeHGlobal
	 // after the native call.
	 if (!string.IsNullOrEmpty(name))
	    nameptr = (sbyte*)Marshal.StringToHGlobalAnsi(name).ToPointer();

	 if (!string.IsNullOrEmpty(filename))
	    fileptr = (sbyte*)Marshal.StringToHGlobalAnsi(filename).ToPointer();

	 if (!string.IsNullOrEmpty(mime))
	    mimeptr = (sbyte*)Marshal.StringToHGlobalAnsi(mime).ToPointer();

	 AVOutputFormat* outformat = Module1.guess_format(nameptr, fileptr, mimeptr);

	 // Each buffer is freed once, and only if it was allocated above.
	 if (nameptr != null)
	    Marshal.FreeHGlobal(new IntPtr(nameptr));
	 if (fileptr != null)
	    Marshal.FreeHGlobal(new IntPtr(fileptr));
	 if (mimeptr != null)
	    Marshal.FreeHGlobal(new IntPtr(mimeptr));

	 // Null means no format matched the given hints.
	 if (outformat != null)
	    return new AvOutputFormat(outformat);

	 return null;
      }

      /// <summary> 
      /// Create an encoder that is suitable for encoding the audio of this format.
      /// </summary>
      public unsafe AvCodec CreateAudioEncoder()
      {
	 // A codec id of 0 means the format has no audio codec, so no encoder lookup is made.
	 if (Handle->AudioCodec == CodecId.None)
	    return null;

	 return AvCodec.FindEncoder(Handle->AudioCodec);
      }

      /// <summary> 
      /// Create an encoder that is suitable for encoding the video of this format.
      /// </summary>
      public unsafe AvCodec CreateVideoEncoder()
      {
	 // A codec id of 0 means the format has no video codec, so no encoder lookup is made.
	 if (Handle->VideoCodec == CodecId.None)
	    return null;

	 return AvCodec.FindEncoder(Handle->VideoCodec);
      }
   }
}
