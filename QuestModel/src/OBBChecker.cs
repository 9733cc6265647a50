/*
 * Empty component with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;
using I2.Loc;
using AlvaLor;

public class OBBChecker : MonoBehaviour
{
}
