/*
 * An empty marker component, run in edit mode too, with no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ParentTiles : MonoBehaviour
{
}
