/*
 * Adds four deprecated Get overloads to the same partial class, and each forwards a term straight
 * to LocalizationManager.GetTermTranslation. The System import supplies the Obsolete attribute,
 * which makes every call site raise a compiler warning.
 */
using System;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
        /// <summary>
        /// Passes LocalizationManager.IsRight2Left as the flag, so it follows the language active
        /// at call time.
        /// </summary>
        [Obsolete("Method Get is deprecated, please use  LocalizationManager.GetTranslation instead.")]
        public static string Get (string Term)
        {
            return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left);
        }
        /// <summary>
        /// Forwards the caller's flag together with a fixed 0 as the line-length argument.
        /// </summary>
        [Obsolete("Method Get is deprecated, please use  LocalizationManager.GetTranslation instead.")]
        public static string Get (string Term, bool FixForRTL)
        {
            return LocalizationManager.GetTermTranslation (Term, FixForRTL, 0);
        }
        [Obsolete("Method Get is deprecated, please use  LocalizationManager.GetTranslation instead.")]
        public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL)
        {
            return LocalizationManager.GetTermTranslation (Term, FixForRTL, maxLineLengthForRTL);
        }
        /// <summary>
        /// All four arguments pass through unchanged.
        /// </summary>
        [Obsolete("Method Get is deprecated, please use  LocalizationManager.GetTranslation instead.")]
        public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers)
        {
            return LocalizationManager.GetTermTranslation (Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);
        }
	}
}
