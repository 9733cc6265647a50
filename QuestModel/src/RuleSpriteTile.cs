/*
 * Picks sprites for a map tile from neighborhood rules and shows either the normal or the
 * activated sprite. The first rule whose IsMatch accepts the tile's position supplies both sprite
 * sets; otherwise the defaults do. The choice is redone on binding, at Start, when the map changes
 * and when an attached RaycastInteraction changes state. A chosen sprite stays as long as the new
 * set still contains it. A tile with a parent reuses the parent's indices when the parent's
 * default list is non-empty and has the same count.
 */
using System.Collections.Generic;
using UnityEngine;
using QuestModel;
using UnityEngine.Events;

public class RuleSpriteTile : MonoBehaviour, IQuestMapElementAware
{

    public List<Sprite> defaultSprites;
    public List<Sprite> defaultActivatedSprites;
    public List<RuleSpriteTileNeighborhoodRule> rules;

    protected QuestMap questMap;
    protected QuestMapElement questMapElement;
    protected Vector2Int tilePosition;
    protected Sprite lastSelectedSprite;
    protected Sprite lastSelectedActivatedSprite;
    public RuleSpriteTile RuleSpriteTileParent;
    public int RuleSpriteTileIndex;
    public int RuleSpriteTileActivatedIndex;

    public RuleSpriteTile() : base()
    { }

    public void BindQuestMapElement(QuestMap questMap, QuestMapElement questMapElement, Vector2Int tilePosition)
    {
        // Detach from any previously bound map so that only the current map triggers refreshes.
        if (this.questMap != null) this.questMap.onChange.RemoveListener(Refresh);
        this.questMap = questMap;
        this.questMapElement = questMapElement;
        this.tilePosition = tilePosition;

        questMap.onChange.AddListener(Refresh);

        Refresh();
    }

    private void OnDestroy()
    {
        if (questMap != null) questMap.onChange.RemoveListener(Refresh);
    }

    private void Start()
    {
        Refresh();
        RaycastInteraction raycastInteractionComponent = GetComponent<RaycastInteraction>();
        if(raycastInteractionComponent != null)
        {
            raycastInteractionComponent.onStateChanged.AddListener(Refresh);
        }
    }

    protected void Refresh()
    {
        List<Sprite> spriteSet = null;
        List<Sprite> activatedSpriteSet = null;
        foreach (RuleSpriteTileNeighborhoodRule spriteSetNeighborhoodHandler in rules)
        {
            if (spriteSetNeighborhoodHandler.IsMatch(tilePosition, questMap, questMapElement))
            {
                spriteSet = spriteSetNeighborhoodHandler.sprites;
                activatedSpriteSet = spriteSetNeighborhoodHandler.activatedSprites;
                break;
            }
        }

        // A matching rule with an empty list falls back to the defaults for that list only; if the
        // defaults are also empty, UpdateTile shows no sprite.
        spriteSet = spriteSet ?? defaultSprites;
        activatedSpriteSet = activatedSpriteSet ?? defaultActivatedSprites;

        if(spriteSet.Count == 0)
        {
            spriteSet = defaultSprites;
        }

        if (activatedSpriteSet.Count == 0)
        {
            activatedSpriteSet = defaultActivatedSprites;
        }

        UpdateTile(spriteSet, activatedSpriteSet);
    }

    protected void UpdateTile(List<Sprite> spriteSet, List<Sprite> activatedSpriteSet)
    {
        Sprite selectedSprite = spriteSet.Count > 0 ? spriteSet[Random.Range(0, spriteSet.Count)] : null;
        // A random index is drawn unless there is a parent with a non-empty default list of the
        // same length whose index fits this set; in that case the parent's index is reused so that
        // parent and child line up. The chosen index is written to RuleSpriteTileIndex for tiles
        // that name this one as their parent.
        if (RuleSpriteTileParent == null || (RuleSpriteTileParent != null && (RuleSpriteTileParent.defaultSprites.Count == 0 || (RuleSpriteTileParent.defaultSprites.Count != defaultSprites.Count))) || RuleSpriteTileParent.RuleSpriteTileIndex >= spriteSet.Count)
            selectedSprite = spriteSet.Count > 0 ? spriteSet[RuleSpriteTileIndex = Random.Range(0, spriteSet.Count)] : null;
        else selectedSprite = spriteSet.Count > 0 ? spriteSet[RuleSpriteTileIndex = RuleSpriteTileParent.RuleSpriteTileIndex] : null;

        Sprite selectedActivatedSprite;
        if (RuleSpriteTileParent == null || (RuleSpriteTileParent != null && (RuleSpriteTileParent.defaultSprites.Count == 0 || (RuleSpriteTileParent.defaultSprites.Count != defaultSprites.Count))) || RuleSpriteTileParent.RuleSpriteTileActivatedIndex >= activatedSpriteSet.Count)
            selectedActivatedSprite = activatedSpriteSet.Count > 0 ? activatedSpriteSet[RuleSpriteTileActivatedIndex = Random.Range(0, activatedSpriteSet.Count)] : null;
        else selectedActivatedSprite = activatedSpriteSet.Count > 0 ? activatedSpriteSet[RuleSpriteTileActivatedIndex = RuleSpriteTileParent.RuleSpriteTileActivatedIndex] : null;

        // Keeping the previous sprite while it is still in the set stops refreshes from
        // reshuffling tiles at random.
        if (spriteSet.Contains(lastSelectedSprite))
        {
            selectedSprite = lastSelectedSprite;
        }

        if (activatedSpriteSet.Contains(lastSelectedActivatedSprite))
        {
            selectedActivatedSprite = lastSelectedActivatedSprite;
        }

        RaycastInteraction raycastInteraction = GetComponent<RaycastInteraction>();
        if(raycastInteraction != null)
        {
            // isCheckedOrPicked decides which of the two sprites is shown now.
            if (raycastInteraction.isCheckedOrPicked)
            {
                GetComponent<SpriteRenderer>().sprite = selectedActivatedSprite;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = selectedSprite;
            }
            raycastInteraction.ActivatedTexture = selectedActivatedSprite;
            raycastInteraction.DeactivatedTexture = selectedSprite;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = selectedSprite;
        }
        
        // Remembered so the next refresh can keep these sprites if they are still in the set.
        lastSelectedSprite = selectedSprite;
        lastSelectedActivatedSprite = selectedActivatedSprite;
    }

}
