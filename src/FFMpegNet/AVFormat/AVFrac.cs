/*
 * Read-only view of a native fraction with a value, numerator and denominator; it neither copies
 * nor frees the pointer.
 */
namespace FFMpegNet.AVFormat
{
    public unsafe class AVFrac
    {
        internal global::AVFrac* _avFrac;

        public AVFrac(global::AVFrac* _avFrac)
        {
            this._avFrac = _avFrac;
        }

        public long Value
        {
            get { return _avFrac->val; }
        }

        public long Numerator
        {
            get { return _avFrac->num; }
        }

        public long Denominator
        {
            get { return _avFrac->den; }
        }
    }
}
