/*
 * Moves the character to teleportDestination with a fade. TeleportCharacter only arms the state;
 * Update then does the work. Update fades the sprite alpha from 1 to 0 over fadeDuration, moves
 * the character and syncs the quest model. It then fades the alpha back to 1 and finally clears
 * the OrderController's isInteracting flag. The fadeOut and fadeIn phases run one after the other,
 * both only while teleportFlag is set.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    private Scottie character;
    public Transform teleportDestination;

    private bool teleportFlag = false;
    private bool fadeOut = false;
    private bool fadeIn = false;
    /// <summary>
    /// This starts at float.MaxValue, and TeleportCharacter resets it to zero before any fade runs.
    /// </summary>
    private float fadeElapsedTime = float.MaxValue;
    public float fadeDuration = 0.15f;


    void Update()
    {
        if (teleportFlag)
        {
            if (fadeOut) 
            {
                if (this.fadeElapsedTime < this.fadeDuration)
                {
                    // For example, with fadeDuration 0.15 and 0.075 seconds elapsed, the alpha is
                    // 0.5.
                    float alfaColor = Mathf.Lerp(1f, 0f, this.fadeElapsedTime / this.fadeDuration);
                    character.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alfaColor);
                    this.fadeElapsedTime += Time.deltaTime; 
                }
                else 
                {
                    fadeOut = false;
                    // The local position is copied, not the world position.
                    character.transform.localPosition = teleportDestination.localPosition;
                    // The sync runs right after the move, so the quest model sees the new tile
                    // before the fade-in starts.
                    character.GetComponent<QuestMapCharacterTile>().SyncQuestModel();
                    fadeElapsedTime = 0f;
                    fadeIn = true; 
                }
            }
            else if (fadeIn)
            {
                if (this.fadeElapsedTime < this.fadeDuration)
                {
                    float alfaColor = Mathf.Lerp(0f, 1f, this.fadeElapsedTime / this.fadeDuration);
                    character.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alfaColor);
                    this.fadeElapsedTime += Time.deltaTime;
                }
                else
                {
                    fadeIn = false;
                    teleportFlag = false;
                    character.GetComponent<OrderController>().isInteracting = false;
                    // Alpha is set to exactly 1 because the last lerp step stops short of 1.
                    character.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }
            }
        }
    }

    public void TeleportCharacter(Scottie character)
    {
        // Without a destination nothing starts, and isInteracting is left as it is.
        if (teleportDestination != null)
        {

            this.character = character;
            this.teleportFlag = true;
            fadeElapsedTime = 0f;
            fadeOut = true;
        }
        else
        {
            Debug.LogWarning("Teleport destination reference is null!");
        }
    }
}
