/*
 * Declares the filter capability bits, auto-conversion and command modes, and the delegate shapes
 * that split a filter's work into numbered jobs.
 */
using System;

namespace FFmpeg
{
    [Flags]
    public enum AVFilterFlags
    {
        DYNAMIC_INPUTS = ( 1 << 0 ),
        DYNAMIC_OUTPUTS = ( 1 << 1 ),
        SLICE_THREADS = ( 1 << 2 ),
        SUPPORT_TIMELINE_GENERIC = ( 1 << 16 ),
        SUPPORT_TIMELINE_INTERNAL = ( 1 << 17 ),
        /// <summary>
        /// Combines bits 16 and 17, giving 0x30000.
        /// </summary>
        SUPPORT_TIMELINE = ( SUPPORT_TIMELINE_INTERNAL | SUPPORT_TIMELINE_GENERIC )
    };

    public delegate int AVFilterActionDelegate( AVFilterContext ctx, object target, IntPtr arg, int jobnr, int nb_jobs );

    /// <summary>
    /// ret is passed by ref, so the executor writes a result back into the caller's variable.
    /// </summary>
    public delegate int AVFilterExecuteDelegate( AVFilterContext ctx, AVFilterActionDelegate func, object target, IntPtr arg, ref int ret, int nb_jobs );

    public enum AVFilterAutoConvert
    {
        ALL = 0,
        NONE = -1,
    }

    public enum AVFilterCmdFlags
    {
        NONE = 0,
        ONE = 1,
        FAST = 2,
    }

    public enum AVFilterThreadType
    {
        DEFAULT,
        SLICE,
    }


}
