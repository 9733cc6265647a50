/*
 * Shows a checkpoint model on the map as a lighthouse and lets raycast activation toggle it. Once
 * the model is bound, the tile subscribes Refresh to its state changes, draws the current state at
 * once, and forwards activate and deactivate events to the model.
 */
using UnityEngine;
using QuestModel;

/// <summary>
/// Activable checkpoint tile class.
/// </summary>
public class QuestMapActivableCheckpointTile : AbstractQuestMapObjectTile
{
    public SpriteRenderer lighthouseTop;
    public SpriteRenderer lighthouseBase;

    protected QuestMapActivableCheckpoint questMapActivableCheckpoint;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        // The cast yields null for any other model type, and the listener registration on the next
        // line would then throw.
        questMapActivableCheckpoint = questMapObject as QuestMapActivableCheckpoint;

        questMapActivableCheckpoint.onStateChanged.AddListener(Refresh);

        Refresh();

        GetComponent<RaycastInteraction>().onActivated.AddListener(Activate);
        GetComponent<RaycastInteraction>().onDeactivated.AddListener(Deactivate);
    }

    /// <summary>
    /// Copies the activated flag into the interaction and picks matching top and base sprites, all
    /// taken from the RaycastInteraction component.
    /// </summary>
    protected void Refresh()
    {
        gameObject.GetComponent<RaycastInteraction>().SetCheckedOrPicked(questMapActivableCheckpoint.IsActivated());

        if (questMapActivableCheckpoint.IsActivated())
        {
            lighthouseTop.sprite = gameObject.GetComponent<RaycastInteraction>().ActivatedLighthouseTopTexture;
            lighthouseBase.sprite = gameObject.GetComponent<RaycastInteraction>().ActivatedTexture;
        } else
        {
            lighthouseTop.sprite = gameObject.GetComponent<RaycastInteraction>().DeactivatedLighthouseTopTexture;
            lighthouseBase.sprite = gameObject.GetComponent<RaycastInteraction>().DeactivatedTexture;
        }
    }

    /// <summary>
    /// This only writes the model; sprites change only when Refresh runs.
    /// </summary>
    protected void Activate()
    {
        questMapActivableCheckpoint.SetIsActivated(true);
    }

    protected void Deactivate()
    {
        questMapActivableCheckpoint.SetIsActivated(false);
    }
}
