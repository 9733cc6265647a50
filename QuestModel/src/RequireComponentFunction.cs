/*
 * Comparison kinds are numbered from 1, so a default zero matches none of them.
 */
using UnityEngine;

[SerializeField]
public enum RequireComponentFunction
{
    Less = 1,
    Between = 2,
    Greater = 3
}
