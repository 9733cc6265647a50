/*
 * Editor configuration stored as a ScriptableObject asset, created from the Scottie asset menu. It
 * holds the user role, selection and activator sprites, the quest environment, and the
 * requirements prefab. It also lists the options offered in the editor: grid sizes, languages,
 * themes, track and element lengths, and directions. It sets the order of right-panel object types
 * as well. The field initialisers only seed newly created assets; values saved in an existing
 * asset replace them when it is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuestModel;
using static QuestModel.CommandsDefinition;
using SydaVikEditor;
using static Utils;

[Serializable]
[CreateAssetMenu(fileName = "DOJOEditorConfiguration", menuName = "Scottie/DOJO Editor Configuration")]
public class DOJOEditorConfiguration : ScriptableObject {

    [SerializeField]
    public UserRole UserRole;

    [SerializeField]
    public Sprite SelectionContainerSprite;
    [SerializeField]
    public Sprite ClickContainerSprite;
    [SerializeField]
    public Sprite TopLeftContainerSprite;
    [SerializeField]
    public Sprite BottomRightContainerSprite;
    [SerializeField]
    public Sprite ActivatorNotAssignedSprite;
    [SerializeField]
    public Sprite ActivatorAssignedSprite;

    [SerializeField]
    public QuestEnvironment QuestEnvironment;

    [SerializeField, Header("DOJO EDYTOR Requirements Prefab")]
    public GameObject RequirementsPrefab;

    [SerializeField, Header("Tutorial Items")]
    public int NumberOfTutorialItems;

    /// <summary>
    /// Three preset grid sizes in cells, width by height: 8x6, 10x8 and 14x10.
    /// </summary>
    [SerializeField]
    public List<Vector2Int> GridSizes = new List<Vector2Int>()
    {
        new Vector2Int() {
            x = 8,
            y = 6
        },
        new Vector2Int() {
            x = 10,
            y = 8
        },
        new Vector2Int() {
            x = 14,
            y = 10
        },
    };

    /// <summary>
    /// Each language pairs a short code ("pl", "en") with the name shown for it.
    /// </summary>
    [SerializeField]
    public List<Language> Languages = new List<Language>()
    {
        new Language() {
            Code = "pl",
            Name = "Polski"
        },
        new Language() {
            Code = "en",
            Name = "English"
        },
    };

    /// <summary>
    /// One default theme, whose file name and display name are both "Scottie".
    /// </summary>
    [SerializeField]
    public List<Theme> Themes = new List<Theme>()
    {
        new Theme() {
            FileName = "Scottie",
            Name = "Scottie"
        },
    };

    [SerializeField]
    public int RightPanelWidth = 140;

    /// <summary>
    /// Default track lengths are 1, 2 and 3; element lengths below start at 2 and run to 5.
    /// </summary>
    [SerializeField]
    public List<TrackLength> TracksLengths = new List<TrackLength>()
    {
        new TrackLength()
        {
            Len = 1
        },
        new TrackLength()
        {
            Len = 2
        },
        new TrackLength()
        {
            Len = 3
        }
    };

    [SerializeField]
    public List<ElementLength> ElementLengths = new List<ElementLength>()
    {
        new ElementLength() {
            Len = 2
        },
        new ElementLength()
        {
            Len = 3
        },
        new ElementLength()
        {
            Len = 4
        },
        new ElementLength()
        {
            Len = 5
        },

    };

    /// <summary>
    /// The four directions are listed East, West, South, North, and any list built from this one
    /// keeps that order.
    /// </summary>
    [SerializeField]
    public List<EditorDirection> Directions = new List<EditorDirection>()
    {
        new EditorDirection()
        {
            Direction = Direction.East
        },
        new EditorDirection()
        {
            Direction = Direction.West
        },
        new EditorDirection()
        {
            Direction = Direction.South
        },
        new EditorDirection()
        {
            Direction = Direction.North
        }
    };

    /// <summary>
    /// Starts empty, so right-panel entries and their order exist only once they are set in the
    /// asset.
    /// </summary>
    [SerializeField, Header("DOJO EDYTOR Right Panel Types Order")]
    public List<PanelQuestMapObjectType> PanelQuestMapObjectTypes = new List<PanelQuestMapObjectType>() { };

}
