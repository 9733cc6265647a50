/*
 * Holds a hill flag and a hill offset, which is hidden from the Inspector.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class IntegerPosition : MonoBehaviour
{
    public bool onHill;
    [HideInInspector]
    public float hillOffset = 0.2f;
}
