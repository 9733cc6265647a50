/*
 * Builds one row of a requirements list: Init picks a builder by the requirement's runtime type,
 * and the builder appends text, spacers, sprites, stars or a solution block as children of
 * descriptionArea, from left to right. Each piece is an instance of a prefab template that is
 * activated after setup. With showProgress set, the row also shows completed counts and a passed
 * or failed marker taken from IsPassed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;
using QuestModel;

public class QuestRatingRequirementsRow : MonoBehaviour
{
    [Header("GUI")]
    public GameObject descriptionArea;
    public GameObject resultFailed;
    public GameObject resultPassed;

    [Header("GUI: description building blocks")]
    public GameObject textPrefab;
    public GameObject imagePrefab;
    public GameObject starPrefab;
    public GameObject solutionBlockPrefab;

    protected Quest quest;
    protected QuestRequirement questRequirement;
    protected bool showProgress;

    public void Init(Quest quest, QuestRequirement questRequirement, bool showProgress)
    {
        this.quest = quest;
        this.questRequirement = questRequirement;
        this.showProgress = showProgress;

        // The type checks are independent ifs, so a requirement matching several of these types
        // gets several builders appended to the same row.
        if (questRequirement is QuestRequirementObjectCompletion)
        {
            BuildForObjectCompletionRequirement((QuestRequirementObjectCompletion)questRequirement);
        }

        if (questRequirement is QuestRequirementDestination)
        {
            BuildForDestinationRequirement((QuestRequirementDestination)questRequirement);
        }

        if (questRequirement is QuestRequirementSolutionLength)
        {
            BuildForSolutionLengthRequirement((QuestRequirementSolutionLength)questRequirement);
        }

        if (questRequirement is QuestRequirementSolutionUsedBlocks)
        {
            BuildForSolutionUsedBlocks((QuestRequirementSolutionUsedBlocks)questRequirement);
        }

        if (questRequirement is FakedPassPreviousRequirements)
        {
            BuildForPassPreviousRequirement((FakedPassPreviousRequirements)questRequirement);
        }

        // Without showProgress both markers are hidden; with it, exactly one of them is shown.
        resultFailed.SetActive(showProgress && !questRequirement.IsPassed());
        resultPassed.SetActive(showProgress && questRequirement.IsPassed());
    }
    
    protected void BuildForObjectCompletionRequirement(QuestRequirementObjectCompletion completionRequirement)
    {
        System.Type objectClass = completionRequirement.GetObjectType().objectClass;
        System.Enum objectSlot = completionRequirement.GetObjectType().objectSlot;

        // Later matches override earlier ones, and an object class that none of them match keeps
        // this unlocalized default text.
        string action = "Complete";
        if (objectClass == typeof(QuestMapCollectible))
        {
            action = ScriptLocalization.Dojo_RequirementsWindow.PickUp;
        }
        if (objectClass == typeof(QuestMapActivableCheckpoint))
        {
            action = ScriptLocalization.Dojo_RequirementsWindow.Activate;
        }
        if (objectClass == typeof(QuestMapPickable))
        {
            action = ScriptLocalization.Dojo_RequirementsWindow.Place;
        }
        // Checkpoints are told apart by slot, and the slots X, Path and Road each get their own
        // verb.
        if (objectClass == typeof(QuestMapCheckpoint) && objectSlot.Equals(QuestMapCheckpoint.Slot.X))
        {
            action = ScriptLocalization.Dojo_RequirementsWindow.Visit;
        }
        if (objectClass == typeof(QuestMapCheckpoint) && objectSlot.Equals(QuestMapCheckpoint.Slot.Path))
        {
            action = ScriptLocalization.Dojo_RequirementsWindow.DrawPath;
        }
        if (objectClass == typeof(QuestMapCheckpoint) && objectSlot.Equals(QuestMapCheckpoint.Slot.Road))
        {
            action = ScriptLocalization.Dojo_RequirementsWindow.Build;
        }

        // Widths are preferred widths in the row layout: 180 for the verb and 100 for the count,
        // followed by the object sprite.
        AddText(action, 180, TextAnchor.MiddleRight);
        AddText(completionRequirement.GetRequired() + " x", 100, TextAnchor.MiddleCenter);
        AddImage(quest.GetQuestEnvironment().GetSpriteForQuestMapElement(objectClass, objectSlot.ToString()));
        if (objectClass == typeof(QuestMapPickable))
        {
            AddText(ScriptLocalization.Dojo_RequirementsWindow.on , 40, TextAnchor.MiddleLeft);
            // The drop-zone sprite is looked up with the same slot name as the pickable.
            AddImage(quest.GetQuestEnvironment().GetSpriteForQuestMapElement(typeof(QuestMapDropZone), objectSlot.ToString()));
        }
        else {
            // The 90-unit spacer takes the place of the "on" text and the drop-zone image.
            AddSpace(90);
        }
        if (showProgress)
        {
            AddSpace(50);
            // For example, two of three completed shows "2 / 3".
            AddText(completionRequirement.GetCompleted() + " / " + completionRequirement.GetRequired(), 50, TextAnchor.MiddleCenter);
        }
    }

    protected void BuildForDestinationRequirement(QuestRequirementDestination destinationRequirement)
    {
        AddText(ScriptLocalization.Dojo_RequirementsWindow.EndProgramAt, 260, TextAnchor.MiddleRight);
        AddSpace(20);
        // Copying into a List allows indexing the last option; a slash follows every option not
        // equal to the last one, so three options A, B and C read "A / B / C".
        List<QuestMapObjectType> options = new List<QuestMapObjectType>(destinationRequirement.GetDestinationTypes());
        foreach (QuestMapObjectType destinationType in options)
        {
            AddImage(quest.GetQuestEnvironment().GetSpriteForQuestMapElement(destinationType));
            if (!destinationType.Equals(options[options.Count - 1]))
            {
                AddText("/", 50, TextAnchor.MiddleCenter);
            }
        }
    }

    protected void BuildForSolutionLengthRequirement(QuestRequirementSolutionLength solutionLengthRequirement)
    {
        // The localized text holds a {lines} placeholder that is replaced by the line limit; a
        // width of 0 leaves the prefab's preferred width unchanged.
        AddText(ScriptLocalization.Dojo_RequirementsWindow.SolutionLength.Replace("{lines}", solutionLengthRequirement.GetMaxNumberOfCodeLines().ToString()), 0, TextAnchor.MiddleLeft);
    }

    protected void BuildForSolutionUsedBlocks(QuestRequirementSolutionUsedBlocks solutionUsedBlocks)
    {
        AddText(ScriptLocalization.Dojo_RequirementsWindow.Use, 180, TextAnchor.MiddleRight);
        AddText(solutionUsedBlocks.GetNumberOfRequiredBlocks() + " x", 100, TextAnchor.MiddleCenter);
        AddLocalizedSolutionBlock(solutionUsedBlocks.GetBlockType());
    }

    protected void BuildForPassPreviousRequirement(FakedPassPreviousRequirements previousRequirements)
    {
        AddText(ScriptLocalization.Dojo_RequirementsWindow.PassPrevious, 0, TextAnchor.MiddleLeft);
        AddSpace(10);
        // Adds one star per unit of the previous rate's numeric value, each followed by a 5-unit
        // spacer.
        for (int i = 0; i < (int)previousRequirements.GetPreviousRate(); i++)
        {
            AddStar();
            AddSpace(5);
        }
    }

    protected void AddText(string text, int width, TextAnchor alignment = TextAnchor.MiddleCenter)
    {
        GameObject instance = Instantiate(textPrefab, descriptionArea.transform);
        // A width of 0 or less keeps the prefab's own preferred width.
        if (width > 0)
        {
            instance.GetComponent<LayoutElement>().preferredWidth = width;
        }
        instance.GetComponent<Text>().text = text;
        instance.GetComponent<Text>().alignment = alignment;
        // Activating the instance makes it visible even when the template object is inactive.
        instance.SetActive(true);
    }

    protected void AddSpace(int width)
    {
        GameObject instance = Instantiate(textPrefab, descriptionArea.transform);
        // A spacer is an empty text instance that carries only a width.
        instance.GetComponent<Text>().text = string.Empty;
        instance.GetComponent<LayoutElement>().preferredWidth = width;
        instance.SetActive(true);
    }

    protected void AddImage(Sprite sprite)
    {
        GameObject instance = Instantiate(imagePrefab, descriptionArea.transform);
        instance.GetComponent<Image>().sprite = sprite;
        instance.SetActive(true);
    }

    protected void AddStar()
    {
        GameObject instance = Instantiate(starPrefab, descriptionArea.transform);
        instance.SetActive(true);
    }

    protected void AddLocalizedSolutionBlock(SolutionBlockType solutionBlockType)
    {
        GameObject instance = Instantiate(solutionBlockPrefab, descriptionArea.transform);
        // Only the block type is assigned before the instance is activated.
        instance.GetComponent<LocalizedSolutionBlock>().solutionBlockType = solutionBlockType;
        instance.SetActive(true);
    }
}
