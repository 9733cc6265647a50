/*
 * An empty component, also run in edit mode, with no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ParentObjects : MonoBehaviour
{
}
