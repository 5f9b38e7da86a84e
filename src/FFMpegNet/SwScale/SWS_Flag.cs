namespace FFMpegNet.SwScale
{
}
