/*
 * Gives the row order that a detector's Detect call receives: top first or bottom first.
 */
namespace Dordeno.Markers
{
    public enum LineOrder
    {
        TopBottom = 0,
        BottomTop = 1
    }
}
