/*
 * Names three marker types, Aruco, Frame and Basic, numbered 0 to 2.
 */
namespace Dordeno.Markers
{
    public enum MarkerType
    {
        Aruco = 0,
        Frame = 1,
        Basic = 2
    }
}
