namespace FFMpegNet.AVFormat
{
    /**
     * Contains FFMpeg constants in the form of Properties
     */
    public class AVConstants
    {
        /// <summary>
        /// Undefined timestamp value
        /// </summary>
        public static long NOPTS_VALUE = -9223372036854775808L;
    }
}
