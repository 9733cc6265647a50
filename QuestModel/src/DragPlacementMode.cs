/// <summary>
/// The mode in which to place the objects in the line being dragged.
/// </summary>
public enum DragPlacementMode
{
    /// <summary>
    /// Vertical is 0, so it is the default placement mode.
    /// </summary>
    Vertical=0,
    Horizontal=1
}
