using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Decode by static picture.
/// </summary>
public class DecodeByStaticPic : MonoBehaviour {
    /// <summary>
    /// The target tex.
    /// </summary>
    public Texture2D targetTex;

    /// <summary>
    /// The result text.
    /// </summary>
    public Text resultText;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Raises the decode by static picture event.
    /// </summary>
    public void Decode () {


        this.resultText.text = QRCodeDecodeController.DecodeByStaticPic (this.targetTex);
    }
}
