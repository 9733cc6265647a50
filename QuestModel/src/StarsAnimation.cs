/*
 * Plays a star reward animation on this object's child stars, one after another. In the LABYRINTH
 * game version SetStartPositionsAndRunAnimation first lays out the active children from the
 * inspector array matching the star count; RunNextStarAnimation then fires each child's Animator
 * trigger and reschedules itself with Invoke after delay seconds until three stars have run.
 */
using UnityEngine;

public class StarsAnimation : MonoBehaviour
{
    [Header("StarsLabyrinthPositions (Z is rotation)")]
    public Vector3[] stars1, stars2, stars3;

    private int starNumber = 0;

    public float delay = 0.5f;

    public void SetStartPositionsAndRunAnimation(int starsCount)
    {
        if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
        {
            Vector3[] stars = null;

            if (starsCount == 1)
            {
                stars = stars1;
            }
            else if (starsCount == 2)
            {
                stars = stars2;
            }
            else if (starsCount == 3)
            {
                stars = stars3;
            }

            // Start positions
            int iStar = 0;
            foreach (Transform star in transform)
            {
                if (star.gameObject.activeSelf)
                {
                    // Each entry packs local x and y, with z as rotation around Z; entries are
                    // consumed only by active children in child order, so the array needs an entry
                    // per active star.
                    star.localPosition = new Vector3(stars[iStar].x, stars[iStar].y, 0);
                    star.localEulerAngles = new Vector3(0, 0, stars[iStar].z);
                    iStar++;
                }
            }
        }
        
        RunNextStarAnimation();
    }
    
    // Run Animation Sequence
    public void RunNextStarAnimation()
    {
        Transform star = transform.GetChild(starNumber);
        // An inactive child ends the chain: no trigger, no increment and no further Invoke.
        if (star.gameObject.activeSelf)
        {
            var animator = star.gameObject.GetComponent<Animator>();

            animator.SetTrigger("AnimateStar");

            starNumber++;

            if (starNumber < 3)
            {
                Invoke("RunNextStarAnimation", delay);
            }
        }
    }
}
