namespace FFMpegNet.SwResample
{
    public unsafe partial class SwResampleContext
    {
        protected virtual void Dispose(bool disposeManagedAndUnmanaged)
        {
            if (disposeManagedAndUnmanaged)
            {
                // swr_free nulls the pointer, so a second Dispose does nothing.
                fixed (SwrContext** swrContext = &_swrContext)
                {
                    swresample.swr_free(swrContext);
                }
            }
        }
    }
}
