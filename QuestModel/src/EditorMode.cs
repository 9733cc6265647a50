/*
 * Serializable editor modes with implicit values, from Normal as 0 to Resize as 9.
 */
using System;

[Serializable]
public enum EditorMode
{
    Normal,
    Place,
    Drag,
    PlaceAndDrag,
    Rotate,
    Delete,
    ConnectActivables,
    PanelDrag,
    Portals,
    Resize
}
