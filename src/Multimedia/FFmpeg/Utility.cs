using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Multimedia.FFmpeg
{
   /// <summary>
   /// The generic utility of this library.
   /// </summary>
   class Utility
   {
      /// <summary>
      /// One map shared by all format contexts, keyed by filename. Entries are added through
      /// IOStream and removed when their stream is closed or in cleanup.
      /// </summary>
      static Dictionary<string, Stream> fmtMap;
      static bool Initialized;

      /// <summary>
      /// The prefix of the URLs that go through Module1's stream callbacks ("stream:path" or
      /// "stream:GUID").
      /// </summary>
      internal const string Protocol = "stream";

      /// <summary>
      /// What the last stream callback threw on this thread; no exception may pass through native
      /// code, so the callback returns -1 and the caller of FFmpeg rethrows this.
      /// </summary>
      [ThreadStatic]
      internal static Exception Failure;

      internal static Dictionary<string, Stream> FormatStreamMap
      {
	 get { return fmtMap; }
      }

      /// <summary>
      /// Registers the formats, codecs and the stream protocol once.
      /// </summary>
      internal static unsafe void Initialize()
      {
	 if (Initialized)
	    return;
	 fmtMap = new Dictionary<string, Stream>();
	 Module1.av_register_all();

	 var protocol = (URLProtocol*)Module1.@new((nuint)sizeof(URLProtocol));
	 protocol->Name = (sbyte*)Marshal.StringToHGlobalAnsi(Protocol);
	 protocol->Open = &Open;
	 protocol->Read = &Read;
	 protocol->Write = &Write;
	 protocol->Seek = &Seek;
	 protocol->Close = &Close;
	 Module1.register_protocol(protocol);
	 Initialized = true;
      }

      [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
      static unsafe int Open(URLContext* context, sbyte* filename, int mode)
      {
	 try { return Module1.StreamOpen(context, filename, mode); }
	 catch (Exception e) { Failure = e; return -1; }
      }

      [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
      static unsafe int Read(URLContext* context, byte* buffer, int size)
      {
	 try { return Module1.StreamRead(context, buffer, size); }
	 catch (Exception e) { Failure = e; return -1; }
      }

      [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
      static unsafe int Write(URLContext* context, byte* buffer, int size)
      {
	 try { return Module1.StreamWrite(context, buffer, size); }
	 catch (Exception e) { Failure = e; return -1; }
      }

      [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
      static unsafe long Seek(URLContext* context, long offset, int mode)
      {
	 try { return Module1.StreamSeek(context, offset, mode); }
	 catch (Exception e) { Failure = e; return -1; }
      }

      [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
      static unsafe int Close(URLContext* context)
      {
	 try { return Module1.StreamClose(context); }
	 catch (Exception e) { Failure = e; return -1; }
      }
   }
}
