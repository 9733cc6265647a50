using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class, which depicts all info/colors/fonts for some Text.
/// Set colors, fonts and strings once, setText method changs just string.
/// </summary>
public class NumberView : MonoBehaviour
{

    public Text backgroundText;
    public Text foregroundText;

    [Header("Message")]
    public string Text;

    [Header("Character")]
    public FontStyle fontStyle;
    public int FontSize = 10;

    [Header("Paragraph")]
    public TextAnchor aligment;
    public HorizontalWrapMode horizontalOverflow;
    public VerticalWrapMode verticalOverflow;

    [Header("Colors")]
    public Color foregroundColor;
    public Color backgroundColor;

    [Header("Materials")]
    public Material foregroundMaterial;
    public Material backgroundMaterial;

    // Use this for initialization
    void Start()
    {
        setText(Text);
    }

    /// <summary>
    /// Set text.
    /// </summary>
    /// <param name="message"></param>
    public void setText(string message)
    {
        Text = message;

        if (backgroundText != null)
        {
            backgroundText.text = message;
        }

        if (foregroundText != null)
        {
            foregroundText.text = message;
        }
    }

    //sets style params to components
    private void setStyle()
    {
        if (backgroundText != null) { 
            backgroundText.fontStyle = fontStyle;
            backgroundText.fontSize = FontSize;
            backgroundText.alignment = aligment;
            backgroundText.horizontalOverflow = horizontalOverflow;
            backgroundText.verticalOverflow = verticalOverflow;

            backgroundText.color = backgroundColor;
            backgroundText.material = backgroundMaterial;
        }

        if (foregroundText != null) {
            foregroundText.fontStyle = fontStyle;
            foregroundText.fontSize = FontSize;
            foregroundText.alignment = aligment;
            foregroundText.horizontalOverflow = horizontalOverflow;
            foregroundText.verticalOverflow = verticalOverflow;

            foregroundText.color = foregroundColor;
            foregroundText.material = foregroundMaterial;
        }         
    }

    /// <summary>
    /// Sets materials for components.
    /// </summary>
    /// <param name="backgroundMat"></param>
    /// <param name="foregroundMat"></param>
    public void setMaterials(Material backgroundMat, Material foregroundMat)
    {
        this.backgroundMaterial = backgroundMat;
        this.foregroundMaterial = foregroundMat;

        setStyle();
    }

    /// <summary>
    /// Sets colors for components.
    /// </summary>
    /// <param name="backgroundColor"></param>
    /// <param name="foregroundColor"></param>
    public void setColors(Color backgroundColor, Color foregroundColor)
    {
        this.backgroundColor = backgroundColor;
        this.foregroundColor = foregroundColor;
        setStyle();
    }

    /// <summary>
    /// Runs in the editor on inspector changes, so edits show without entering play mode.
    /// </summary>
    void OnValidate()
    {
        setText(Text);
        setStyle();
    }
}
