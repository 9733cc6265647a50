using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Text helpers.
/// </summary>
public class StringHelper
{
    /// <summary>
    /// Used to split a camelcase naming convention string into an array of words
    /// </summary>
    /// <param name="source">The source string</param>
    /// <returns>
    /// The input string "BigBlackDog" would return { "Big", "Black", "Dog" }
    /// </returns>
    public static string[] SplitCamelCase(string source)
    {
        // Splits before each capital letter except at the start, e.g. "BigBlackDog" gives three
        // words.
        return Regex.Split(source, @"(?<!^)(?=[A-Z])");
    }
}
