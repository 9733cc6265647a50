/*
 * Returns to the world map when the assigned video finishes, or at once when Skip is pressed,
 * which first plays a button sound; with no video set, only Skip leaves.
 */
using AlvaLor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class OutroController : MonoBehaviour
{
    public VideoPlayer video;

    private void Awake()
    {
        if(video != null)
            video.loopPointReached += EndReached;
    }

    void EndReached(VideoPlayer vp)
    {
        BackToTheWorldMap();
    }

    public void BackToTheWorldMap()
    {
        LoadingSceneManager.instance.LoadWorldMap();
    }

    public void Skip()
    {
        GeneralAudio.instance.PlayButtonPop();
        LoadingSceneManager.instance.LoadWorldMap();
    }
}
