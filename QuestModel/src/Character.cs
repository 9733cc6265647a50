/*
 * Base for map characters: a facing direction and a handler for raycast hits.
 */
using UnityEngine;

public abstract class Character : MonoBehaviour
{
    public Utils.Direction direction;

    public abstract void doInteractions(RaycastHit2D [] hits);
}
