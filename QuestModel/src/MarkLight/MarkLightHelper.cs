/*
 * Adds a string extension that replaces every regular-expression match of pattern with
 * replacement.
 */
using System;
using System.Text.RegularExpressions;

namespace MarkLight
{
    public static class MarkLightHelper
    {


        public static string PregReplace(this string input, string pattern, string replacement)
        {
            // An invalid pattern makes Regex.Replace throw ArgumentException.
            return Regex.Replace(input, pattern, replacement);
        }
    }



}
