// Plain stand-in for the I2 Localization plug-in's LocalizationManager, written for this project from
// the game's callers. One source, read from I2Languages.tsv in the game's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public const string TermsFile = "I2Languages.tsv";

        public delegate void OnLocalizeCallback();
        public static event OnLocalizeCallback OnLocalizeEvent;

        // The player's choice, kept in PlayerPrefs across restarts.
        const string LanguageKey = "I2 Language";

        static List<LanguageSourceData> sources;

        public static List<LanguageSourceData> Sources
        {
            get
            {
                if (sources == null)
                    sources = new List<LanguageSourceData> { LanguageSourceData.Load(Path.Combine(EngineHost.ResourcesFolder, TermsFile)) };
                return sources;
            }
        }

        /// <summary>The language texts come in: the one last chosen, else the first of the source. Setting a
        /// language the sources lack is ignored; a change is kept in PlayerPrefs and raises OnLocalizeEvent.</summary>
        public static string CurrentLanguage
        {
            get
            {
                string chosen = PlayerPrefs.GetString(LanguageKey, null);
                if (chosen != null && HasLanguage(chosen))
                    return chosen;
                return Sources.SelectMany(s => s.LanguageNames).FirstOrDefault() ?? string.Empty;
            }
            set
            {
                if (!HasLanguage(value) || value == CurrentLanguage)
                    return;
                PlayerPrefs.SetString(LanguageKey, value);
                if (OnLocalizeEvent != null)
                    OnLocalizeEvent();
            }
        }

        public static string CurrentLanguageCode { get { return GetLanguageCode(CurrentLanguage); } }

        public static bool IsRight2Left { get { return IsRTL(CurrentLanguageCode); } }

        public static bool HasLanguage(string language)
        {
            return Sources.Any(s => s.GetLanguageIndex(language) >= 0);
        }

        /// <summary>Every language the source holds is enabled.</summary>
        public static bool IsLanguageEnabled(string language)
        {
            return HasLanguage(language);
        }

        public static string GetLanguageCode(string language)
        {
            foreach (var s in Sources)
            {
                int i = s.GetLanguageIndex(language);
                if (i >= 0)
                    return s.LanguageCodes[i];
            }
            return string.Empty;
        }

        public static bool IsRTL(string code)
        {
            if (string.IsNullOrEmpty(code))
                return false;
            string lang = code.Split('-')[0].ToLowerInvariant();
            return lang == "ar" || lang == "he" || lang == "fa" || lang == "ur";
        }

        public static string GetTranslation(string Term)
        {
            return GetTermTranslation(Term);
        }

        /// <summary>The term's text in the current language; a term no source holds comes back as itself.</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = false, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = false)
        {
            string text = null;
            foreach (var s in Sources)
            {
                TermData data;
                if (Term != null && s.Terms.TryGetValue(Term, out data))
                {
                    text = data.GetTranslation(s.GetLanguageIndex(CurrentLanguage));
                    break;
                }
            }
            if (text == null)
                return Term ?? string.Empty;
            return FixForRTL ? FixRTL_IfNeeded(text, maxLineLengthForRTL, ignoreRTLnumbers) : text;
        }

        public static string FixRTL_IfNeeded(string text, int maxCharacters = 0, bool ignoreNumber = false)
        {
            return IsRight2Left ? ApplyRTLfix(text, maxCharacters, ignoreNumber) : text;
        }

        public static string ApplyRTLfix(string line)
        {
            return ApplyRTLfix(line, 0, false);
        }

        /// <summary>Reverses each line for right-to-left display, after wrapping at maxCharacters (0: no wrap).
        /// Digit runs keep their reading order unless ignoreNumbers.</summary>
        public static string ApplyRTLfix(string line, int maxCharacters, bool ignoreNumbers)
        {
            if (string.IsNullOrEmpty(line))
                return line;
            var result = new List<string>();
            foreach (var paragraph in line.Split('\n'))
                foreach (var part in Wrap(paragraph, maxCharacters))
                {
                    var chars = part.ToCharArray();
                    Array.Reverse(chars);
                    string reversed = new string(chars);
                    if (!ignoreNumbers)
                        reversed = Regex.Replace(reversed, "[0-9]+", m => new string(m.Value.Reverse().ToArray()));
                    result.Add(reversed);
                }
            return string.Join("\n", result);
        }

        static IEnumerable<string> Wrap(string paragraph, int maxCharacters)
        {
            if (maxCharacters <= 0 || paragraph.Length <= maxCharacters)
            {
                yield return paragraph;
                yield break;
            }
            var current = new StringBuilder();
            foreach (var word in paragraph.Split(' '))
            {
                if (current.Length > 0 && current.Length + 1 + word.Length > maxCharacters)
                {
                    yield return current.ToString();
                    current.Length = 0;
                }
                current.Append(current.Length > 0 ? " " : "").Append(word);
            }
            yield return current.ToString();
        }

        /// <summary>An asset named by a term's text (a font or a sprite), loaded from Resources.</summary>
        public static UnityEngine.Object FindAsset(string value)
        {
            return string.IsNullOrEmpty(value) ? null : Resources.Load(value);
        }
    }
}
