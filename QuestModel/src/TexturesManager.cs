/*
 * Declares no members, so as a component it only marks its GameObject.
 */
using UnityEngine;
using AlvaLor;

public class TexturesManager : MonoBehaviour
{
}
