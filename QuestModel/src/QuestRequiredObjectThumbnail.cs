/*
 * Shows one object-completion requirement as the object type's sprite and a "completed/required"
 * count, for example "2/5". The values are read only when Init runs.
 */
using UnityEngine;
using UnityEngine.UI;
using QuestModel;

public class QuestRequiredObjectThumbnail : MonoBehaviour
{
    [HeaderAttribute ("GUI")]
    public Image image;

    public NumberView numberView;

    protected QuestModel.Quest quest;
    protected QuestRequirementObjectCompletion questRequirement;
    
    public void Init(QuestModel.Quest quest, QuestRequirementObjectCompletion questRequirement)
    {
        this.quest = quest;
        this.questRequirement = questRequirement;
        Refresh();
    }

    protected void Refresh()
    {
        image.sprite = quest.GetQuestEnvironment().GetSpriteForQuestMapElement(
            questRequirement.GetObjectType()
        );
        numberView.setText(questRequirement.GetCompleted() + "/" + questRequirement.GetRequired());
    }
}
