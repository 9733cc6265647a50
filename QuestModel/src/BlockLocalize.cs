/*
 * Lays out one code block's UI from shared configuration. It looks up the entry for this block,
 * the base image that entry names, and the entry for the current language. It then sizes the base
 * image, fills the primary text and an optional secondary-language text, and shows or hides the
 * icon and background. OnEnable takes the config from the GameConfigManager singleton when one
 * exists, otherwise it keeps the inspector value, and then calls SetupBlock. Other code may set
 * block and call SetupBlock directly. Because of ExecuteInEditMode, the layout also refreshes in
 * the editor.
 */
using UnityEngine.UI;
using AlvaLor;
using UnityEngine;
using I2.Loc;
using UnityEngine.Rendering;
using TMPro;

[ExecuteInEditMode]
public class BlockLocalize : MonoBehaviour
{
    [Header("GUI references")]
    public RectTransform baseRectTransform;
    public Image baseImage;
    public Text primaryText;
    public Text secondaryText;
    public Image iconImage;
    public Image backgroundImage;
    public RectTransform horizontalLayout;
    public RectTransform verticalLayout;
    [Header("Block")]
    public BlockLocalizeConfig.Blocks block;
    [Header("Config")]
    public bool ChangeScaleToFitToParent;
    
    /// <summary>
    /// Replaced in OnEnable whenever a GameConfigManager singleton exists, so the inspector value
    /// is only a fallback.
    /// </summary>
    public BlockLocalizeConfig blockConfig;

    void OnEnable()
    {
        if(Singleton<GameConfigManager>.instance != null)
        {
            blockConfig = Singleton<GameConfigManager>.instance.BlockConfig;
        }    
        SetupBlock();
    }

    public void SetupBlock()
    {
        // A missing config does nothing, with no warning, and leaves the prefab's look unchanged.
        if (blockConfig != null)
        {
            // List.Find returns the first matching entry or null, so a later duplicate entry for
            // the same block is never used.
            var bc = blockConfig.blockConfig.Find(x => x.block == block);

            if (bc != null)
            {
                // A NONE block leaves every visual untouched and logs nothing.
                if (bc.block != BlockLocalizeConfig.Blocks.NONE)
                {
                    var bi = blockConfig.baseBlockImageConfig.Find(x => x.baseImage == bc.baseImage);
                    if (bi != null && bi.sprite != null)
                    {
                        // lb may be null. Every later use checks for this and falls back to
                        // CurrentLanguage as the only language, with no hidden icons and no
                        // reversed layout.
                        var lb = blockConfig.languageBlockConfig.Find(x => x.language == LocalizationManager.CurrentLanguage);
                        // Image setup
                        baseImage.sprite = bi.sprite;
                        // A positive override stretches a sliced sprite to that width while
                        // keeping the sprite's pixel height. For example, an override of 300 on a
                        // 120x80 sprite gives 300x80. Zero or a negative value uses the sprite's
                        // native size with its aspect ratio kept.
                        if(bc.OverrideBaseImageWidth >0)
                        {
                            baseImage.type = Image.Type.Sliced;
                            baseRectTransform.sizeDelta = new Vector2(bc.OverrideBaseImageWidth , baseImage.sprite.rect.height);
                        }
                        else
                        {
                            baseImage.type = Image.Type.Simple;
                            baseImage.preserveAspect = true;
                            baseRectTransform.sizeDelta = new Vector2(baseImage.sprite.rect.width, baseImage.sprite.rect.height);
                        }
                        // Set scale to parent height
                        if(ChangeScaleToFitToParent)
                        {
                            // Scales the whole block uniformly so its height matches the parent.
                            // For example, a parent height of 60 and a base height of 80 give a
                            // factor of 0.75 on all three axes. This needs a parent with a
                            // RectTransform.
                            var parentHeight = transform.parent.GetComponent<RectTransform>().sizeDelta.y ;
                            var factor = parentHeight / baseRectTransform.sizeDelta.y ;
                            baseRectTransform.localScale = new Vector3(factor , factor , factor);
                        }
 
                        // Insets the content layout inside the base image by the sprite's margins.
                        // offsetMax is negated so that right and top move inward.
                        horizontalLayout.offsetMin = new Vector2(bi.margins.left , bi.margins.bottom);
                        horizontalLayout.offsetMax = new Vector2(-bi.margins.right, -bi.margins.top);
                        
                        // Text setup
                        if (bc.term != null && bc.term != string.Empty)
                        {
                            string primaryLanguage = LocalizationManager.CurrentLanguage;
                            string secondaryLanguage = null;

                            if (lb != null)
                            {
                                primaryLanguage = lb.primaryLanguage;
                                secondaryLanguage = lb.secondaryLanguage;
                            }
                            // When this is null, the text layout's active state is left as it was.
                            if (primaryLanguage != null)
                            {
                                verticalLayout.gameObject.SetActive(true);

                                // Both terms are read from the first localization source only. The
                                // "FontBlocks" term holds, per language, the asset name of the
                                // font, which FindAsset resolves.
                                TermData primaryTerm = LocalizationManager.Sources[0].GetTermData(bc.term, false);
                                TermData customFontTerm = LocalizationManager.Sources[0].GetTermData("FontBlocks", false);
                                // If the primary language is absent, only the text is cleared; the
                                // color and font from the previous setup stay.
                                if (LocalizationManager.HasLanguage(primaryLanguage))
                                {
                                    int primaryLanguageIndex = LocalizationManager.Sources[0].GetLanguageIndex(primaryLanguage);
                                    primaryText.text = LocalizationManager.FixRTL_IfNeeded(primaryTerm.GetTranslation(primaryLanguageIndex));
                                    primaryText.color = bi.textColor;
                                    primaryText.font = (Font)LocalizationManager.FindAsset(customFontTerm.GetTranslation(primaryLanguageIndex));
                                }
                                else
                                {
                                    primaryText.text = string.Empty;
                                }
                                // The same term is shown again in the second language. Primary is
                                // anchored low and secondary high, so the two lines meet at the
                                // middle.
                                if (secondaryLanguage != null && LocalizationManager.HasLanguage(secondaryLanguage))
                                {
                                    int secondaryLanguageIndex = LocalizationManager.Sources[0].GetLanguageIndex(secondaryLanguage);

                                    secondaryText.text = LocalizationManager.FixRTL_IfNeeded(primaryTerm.GetTranslation(secondaryLanguageIndex));
                                    secondaryText.color = bi.textColor;
                                    secondaryText.font = (Font)LocalizationManager.FindAsset(customFontTerm.GetTranslation(secondaryLanguageIndex));

                                    secondaryText.gameObject.SetActive(true);
                                    
                                    TextAnchor primaryAlignment;
                                    TextAnchor secondaryAlignment;
                                    // EMPTY_SQUARE centers its text horizontally; every other
                                    // block aligns it left.
                                    if (bc.block == BlockLocalizeConfig.Blocks.EMPTY_SQUARE)
                                    {
                                        primaryAlignment = TextAnchor.LowerCenter;
                                        secondaryAlignment = TextAnchor.UpperCenter;
                                    }
                                    else
                                    {
                                        primaryAlignment = TextAnchor.LowerLeft;
                                        secondaryAlignment = TextAnchor.UpperLeft;
                                    }
                                    primaryText.alignment = primaryAlignment;
                                    secondaryText.alignment = secondaryAlignment;
                                }
                                else
                                {
                                    // With one language, the secondary line is hidden and the
                                    // primary text is centered vertically.
                                    secondaryText.text = string.Empty;
                                    secondaryText.gameObject.SetActive(false);

                                    TextAnchor primaryAligment;
                                    if (bc.block == BlockLocalizeConfig.Blocks.EMPTY_SQUARE)
                                    {
                                        primaryAligment = TextAnchor.MiddleCenter;
                                    }
                                    else
                                    {
                                        primaryAligment = TextAnchor.MiddleLeft;
                                    }
                                    primaryText.alignment = primaryAligment;
                                }       
                            }
                        }
                        else
                        {
                            // An empty term hides the whole text area, leaving only the image,
                            // icon and background.
                            verticalLayout.gameObject.SetActive(false);
                        }

                        // Icon image
                        if ((bc.iconImage == null && string.IsNullOrEmpty(bc.iconLocalizationTerm)) || 
                            (lb != null && lb.blocksWithHiddenIcon != null && lb.blocksWithHiddenIcon.Contains(block)))
                        {
                            // The icon is hidden when the block has neither a sprite nor a
                            // localized icon term, or when the language entry lists this block as
                            // one with a hidden icon.
                            iconImage.gameObject.SetActive(false);
                        }
                        else
                        {
                            // A non-empty localized icon term takes precedence over iconImage. Its
                            // translation is an asset name that FindAsset turns into the sprite.
                            if (string.IsNullOrEmpty(bc.iconLocalizationTerm))
                            {
                                iconImage.sprite = bc.iconImage;
                            }
                            else
                            {
                                iconImage.sprite = (Sprite)LocalizationManager.FindAsset(
                                    LocalizationManager.GetTermTranslation(bc.iconLocalizationTerm));
                            }
                            iconImage.gameObject.SetActive(true);
                            // Sibling order decides the icon's side inside the layout: first puts
                            // it before the text for reversed languages, last puts it after.
                            if (lb != null && lb.blocksWithReverseLayout != null && lb.blocksWithReverseLayout.Contains(block))
                            {
                                iconImage.transform.SetAsFirstSibling();
                            }
                            else
                            {
                                iconImage.transform.SetAsLastSibling();
                            }
                        }

                        // Background icon
                        if (bc.backgroundImage == null)
                        {
                            // Blocks without a background sprite hide the background image.
                            backgroundImage.gameObject.SetActive(false);
                        }
                        else
                        {
                            backgroundImage.sprite = bc.backgroundImage;
                            backgroundImage.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Raised when the base-image entry is missing or has no sprite. In that
                        // case nothing below is updated.
                        Debug.LogWarning("Block config base image is null!");
                    }
                }
            }
            else
            {
                // Raised when no entry exists for this block value.
                Debug.LogWarning("Block config is null!");
            }
        }
    }
}
