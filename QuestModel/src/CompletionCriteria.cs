/*
 * Serializable description of one quest completion goal: a rate and count, the solution block type
 * it concerns, and the sprites, icons, localisation term keys and offsets used to display that
 * goal.
 */
using QuestModel;
using UnityEngine;

[System.Serializable]
public class CompletionCriteria {

    [SerializeField, HideInInspector]
    public QuestRequirements.Rate Rate;

    /// <summary>
    /// Range only clamps values typed into the inspector, and HideInInspector keeps this field out
    /// of it, so code may still assign any int.
    /// </summary>
    [SerializeField, HideInInspector, Range(0, 255)]
    public int Count = 1;

    [SerializeField]
    public SolutionBlockType BlockType;
    [SerializeField]
    public Sprite Sprite;

    [SerializeField]
    public Sprite Icon;
    [SerializeField]
    public Vector2 IconOffset;
    [SerializeField]
    public Vector2 SpriteOffset;
    [SerializeField]
    public Vector2 GroupOffset;
    [SerializeField]
    public string ButtonTerm;
    [SerializeField]
    public Vector2 ButtonTextOffset;
    [SerializeField]
    public string DescriptionTerm;
    [SerializeField]
    public Vector2 TermOffset;

}
