/*
 * Managed numerator and denominator pair. The pointer constructor copies both fields, so later
 * native changes are not seen.
 */
namespace FFMpegNet.AVUtil
{
    public unsafe class AVRational
    {
        public int Numerator;
        public int Denominator;
        private bool deleteInternal;

        public AVRational(int numerator, int denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        public AVRational(global::AVRational* _avRational)
        {
            Numerator = _avRational->num;
            Denominator = _avRational->den;
        }
    }
}
