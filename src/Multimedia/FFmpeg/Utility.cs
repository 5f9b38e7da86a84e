using System.Collections.Generic;
using System.IO;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// The generic utility of this library.
   /// </summary>
   class Utility
   {
      /// <summary>
      /// One map shared by all format contexts, keyed by filename. Entries are added through
      /// IOStream and removed in cleanup.
      /// </summary>
      static Dictionary<string, Stream> fmtMap;
      static bool Initialized;

      internal static Dictionary<string, Stream> FormatStreamMap
      {
	 get { return fmtMap; }
      }
   }
}
