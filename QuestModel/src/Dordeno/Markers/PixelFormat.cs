/*
 * Lists pixel layouts with no explicit numbers, so values run from Gray as 0 to YUY2 as 5.
 */
namespace Dordeno.Markers
{
    public enum PixelFormat
    {
        Gray,
        BGR,
        BGRA,
        RGB,
        RGBA,
        YUY2
    }
}
