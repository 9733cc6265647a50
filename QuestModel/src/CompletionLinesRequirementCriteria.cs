/*
 * Holds a line-count requirement: a number from 1 to 255 with a comparison, Greater by default.
 */
using UnityEngine;
using System;

public class CompletionLinesRequirementCriteria {

    [SerializeField, Range(1, 255)]
    public int Number = 1;

    [SerializeField]
    RequireComponentFunction RequireComponentFunction = RequireComponentFunction.Greater;

}
