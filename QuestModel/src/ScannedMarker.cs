/*
 * Serializable holder of one token's grid position, orientation and type.
 */
using UnityEngine;
using Dordeno.Markers;

[System.Serializable]
public class ScannedMarker
{
    public Vector2Int Position;
    public int Orientation;
    public BasicTokenType BasicTokenType;
}
