/*
 * Represents a library error, built from an error code or with none.
 */
namespace FFMpegNet.AVUtil
{
    public class AVError
    {
        public AVError(int errorCode)
        {
        }

        public AVError()
        {
        }
    }
}
