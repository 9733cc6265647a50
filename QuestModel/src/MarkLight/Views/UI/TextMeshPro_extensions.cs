/*
 * Converts Unity's built-in UI text settings into their TextMesh Pro counterparts. The wrapper
 * only holds legacy Text-style values as plain properties, with no logic. The two extension
 * methods map alignment and font style enums one value at a time and fall back to a default for
 * unlisted values.
 */
using UnityEngine;
using UnityEngine.UI;
using MarkLight.Views.UI;
using TMPro;

namespace MarkLight.Views.UI
{
    [System.Serializable]
    public class TextComponentWrapper
    {
        #region properties
        public string text { get; set; }
        public string term { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public int lineSpacing { get; set; }
        public bool supportRichText { get; set; }
        public Color color { get; set; }
        public UnityEngine.FontStyle fontStyle { get; set; }
        public bool alignByGeometry { get; set; }
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; }
        public int resizeTextMinSize { get; set; }
        public float preferredWidth { get; set; }
        public float preferredHeight { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        #endregion
    }

    public static class TextMeshProExtensionMethods
    {
        /// <summary>
        /// Maps each of nine ElementAlignment members to the TMP option of the same name, for
        /// example TopLeft to TopLeft.
        /// </summary>
        public static TMPro.TextAlignmentOptions ToTextAlignmentOptions(this ElementAlignment alignment)
        {
            switch (alignment)
            {
                case ElementAlignment.Center:
                    return TMPro.TextAlignmentOptions.Center;
                case ElementAlignment.Left:
                    return TMPro.TextAlignmentOptions.Left;
                case ElementAlignment.Top:
                    return TMPro.TextAlignmentOptions.Top;
                case ElementAlignment.Right:
                    return TMPro.TextAlignmentOptions.Right;
                case ElementAlignment.Bottom:
                    return TMPro.TextAlignmentOptions.Bottom;
                case ElementAlignment.TopLeft:
                    return TMPro.TextAlignmentOptions.TopLeft;
                case ElementAlignment.TopRight:
                    return TMPro.TextAlignmentOptions.TopRight;
                case ElementAlignment.BottomLeft:
                    return TMPro.TextAlignmentOptions.BottomLeft;
                case ElementAlignment.BottomRight:
                    return TMPro.TextAlignmentOptions.BottomRight;
                // Unlisted alignments return Center instead of throwing, so callers get a usable
                // value for any input.
                default:
                    return TMPro.TextAlignmentOptions.Center;
            }
        }

        /// <summary>
        /// Maps the legacy FontStyle enum, whose members are exclusive, onto TMP's FontStyles flag
        /// set.
        /// </summary>
        public static FontStyles ToFontStyles(this UnityEngine.FontStyle fontStyle)
        {
            switch (fontStyle)
            {
                case UnityEngine.FontStyle.Normal:
                    return TMPro.FontStyles.Normal;
                case UnityEngine.FontStyle.Bold:
                    return TMPro.FontStyles.Bold;
                case UnityEngine.FontStyle.Italic:
                    return TMPro.FontStyles.Italic;
                case UnityEngine.FontStyle.BoldAndItalic:
                    // TMP has no combined member for this case, so it is built by OR-ing the Bold
                    // and Italic flags.
                    return TMPro.FontStyles.Bold | TMPro.FontStyles.Italic;
                // Unlisted styles fall back to Normal.
                default:
                    return FontStyles.Normal;
            }
        }
    }
}
