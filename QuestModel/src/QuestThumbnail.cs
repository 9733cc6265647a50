using QuestModel;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/**
 * Instantiates thumbnail UI for a given quest.
 * 
 * Note that this thumbnail is smaller or equals maxInnerWith/maxInnerHeight
 * because maxPixelsPerTile is also honoured.
 **/
public class QuestThumbnail : MonoBehaviour
{
    [Header("Preview image settings")]
    public RawImage targetThumbnailImage;
    /// <summary>
    /// A value of 0 or below is replaced on the first refresh with the RawImage rect size, and that
    /// value is then kept for later refreshes.
    /// </summary>
    [Tooltip("Auto determine max width (based on questPreviewImage size) if 0")]
    public int maxInnerWidth;
    [Tooltip("Auto determine max height (based on questPreviewImage size) if 0")]
    public int maxInnerHeight;
    /// <summary>
    /// Caps the tile size so small maps are not scaled up; the image can then end up smaller than
    /// maxInnerWidth and maxInnerHeight.
    /// </summary>
    public int maxPixelsPerTile = 100;
    public int borderSize = 0;
    public int marginSize = 0;
    /// <summary>
    /// The texture is rendered at this factor times the target size and scaled down by 1/factor;
    /// with 2 and a width of 200, a 400-pixel texture is shown at scale 0.5.
    /// </summary>
    public int superSamplingLevel = 2;

    /**
     * Turn on here if you want to stretch the game object so that it fits
     * to the thumbnail resolution.
     * The thumbnail can be somewhat smaller if it reaches maxPixelsPerTile before it
     * reaches max(Inner)Width/max(Inner)Height.
     */
    public bool resizeGameObjectToThumbnailSize = false;

    /**
     * Set to true if you want to update the thumbnail automatically based
     * on quest changes.
     */
    public bool refreshOnQuestChange = false;

    /**
     * Only used if resizeGameObjectToThumbnailSize = false.
     **/
    public bool callSetNativeSizeOnThumbnailImage = true;

    [Header("GUI (optional)")]
    public Text questNameLabel;
    public Text questEnvironmentNameLabel;
    public Text questLastUpdatedDateLabel;
    public Toggle questHasInventoryToggle;
    public Toggle questHasRequirementsToggle;
    public GameObject questHasInventoryIcon;
    public GameObject questHasRequirementsIcon;

    protected Quest quest;

    /**
     * Sets quest and generates appropriate thumbnail image.
     * Use refreshOnQuestChange Inspector flag to determine whether to update
     * thumbnail automatically based on quest changes.
     **/
    public void SetQuest(Quest quest)
    {
        // The listener of the previously set quest is removed first, so each change regenerates
        // the thumbnail once.
        if (this.quest != null)
        {
            this.quest.GetQuestMap().onChange.RemoveListener(RefreshThumbnail);
        }
        this.quest = quest;
        RefreshThumbnail();
        if(refreshOnQuestChange)
        {
            quest.GetQuestMap().onChange.AddListener(RefreshThumbnail);
        }     
    }

    // ---------------- internal ------------------

    protected void RefreshThumbnail()
    {
        if (maxInnerWidth <= 0)
        {
            maxInnerWidth = (int)targetThumbnailImage.rectTransform.rect.width;
        }

        if (maxInnerHeight <= 0)
        {
            maxInnerHeight = (int)targetThumbnailImage.rectTransform.rect.height;
        }

        /* remove internal texture from prevoius thumbnail if any */
        if (targetThumbnailImage.texture != null)
        {
            // Every refresh creates a new Texture2D, so the old one is destroyed here and again in
            // OnDestroy.
            Destroy(targetThumbnailImage.texture);
        }

        /* supersampling (optional via superSamplingLevel): to enhance quality of scaled down thumbnails */
        targetThumbnailImage.texture = QuestThumbnailGenerator.GenerateThumbnailTexture(quest,
            superSamplingLevel * maxInnerWidth,
            superSamplingLevel * maxInnerHeight,
            superSamplingLevel * maxPixelsPerTile,
            superSamplingLevel * borderSize,
            superSamplingLevel * marginSize
            );

        // Scaling by 1/superSamplingLevel cancels the larger render, so SetNativeSize gives the
        // intended on-screen size.
        targetThumbnailImage.rectTransform.localScale = new Vector3(1f / superSamplingLevel, 1f / superSamplingLevel, 1f / superSamplingLevel);

        if (callSetNativeSizeOnThumbnailImage)
        {
            targetThumbnailImage.SetNativeSize();
        }

        /* but we want to stretch the container to fit to the actual thumbnail size */
        if (resizeGameObjectToThumbnailSize)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(targetThumbnailImage.texture.width, targetThumbnailImage.texture.height) * (1f / superSamplingLevel);
        }

        /* update optional GUI to match current quest */
        string dateLocalizedFormat = "yyyy-MM-dd, HH:mm";
        // Only English uses a 12-hour clock with AM/PM; every other language gets a 24-hour time.
        if (LocalizationManager.CurrentLanguageCode == "en")
        {
            dateLocalizedFormat = "yyyy-MM-dd, h:mm tt";
        }

        if (questNameLabel != null)
        {
            questNameLabel.text = quest.GetName();
        }

        if (questEnvironmentNameLabel != null)
        {
            questEnvironmentNameLabel.text = quest.GetQuestEnvironment().GetName();
        }

        if (questLastUpdatedDateLabel != null)
        {
            questLastUpdatedDateLabel.text = quest.GetLastUpdatedDate().ToString(dateLocalizedFormat);
        }

        if (questHasInventoryToggle != null)
        {
            questHasInventoryToggle.isOn = quest.GetInventory().HasAnyItem();
        }

        if (questHasRequirementsToggle != null)
        {
            questHasRequirementsToggle.isOn = quest.GetRequirements().HasAdvancedRequirements();
        }

        if (questHasInventoryIcon != null)
        {
            questHasInventoryIcon.SetActive(quest.GetInventory().HasAnyItem());
        }

        if (questHasRequirementsIcon != null)
        {
            questHasRequirementsIcon.SetActive(quest.GetRequirements().HasAdvancedRequirements());
        }

    }

    private void OnDestroy()
    {
        if (targetThumbnailImage.texture != null)
        {
            Destroy(targetThumbnailImage.texture);
        }
    }
}
