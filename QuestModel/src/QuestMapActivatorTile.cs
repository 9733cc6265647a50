/*
 * Ties a switch-like map object to its tile. Model state changes run Refresh, which mirrors the
 * activated flag into the raycast interaction and the Animator's IsOn bool. Raycast activate and
 * deactivate events write the flag back to the model.
 */
using UnityEngine;
using QuestModel;

/// <summary>
/// Activator tile class.
/// </summary>
public class QuestMapActivatorTile : AbstractQuestMapObjectTile
{
    protected QuestMapActivator questMapActivator;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapActivator = questMapObject as QuestMapActivator;

        questMapActivator.onStateChanged.AddListener(Refresh);

        // Runs once right after subscribing, so the tile matches the model before any event
        // arrives.
        Refresh();
        
        GetComponent<RaycastInteraction>().onActivated.AddListener(Activate);
        GetComponent<RaycastInteraction>().onDeactivated.AddListener(Deactivate);
    }

    protected void Refresh()
    {
        gameObject.GetComponent<RaycastInteraction>().isCheckedOrPicked = questMapActivator.IsActivated();
        gameObject.GetComponent<Animator>().SetBool("IsOn", questMapActivator.IsActivated());
    }

    protected void Activate()
    {
        questMapActivator.SetIsActivated(true);
    }

    protected void Deactivate()
    {
        questMapActivator.SetIsActivated(false);
    }
}
