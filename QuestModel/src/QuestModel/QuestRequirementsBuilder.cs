/*
 * Keeps a quest's one-star requirements in step with its map. SetQuest moves the map listeners to
 * the new quest and makes sure a destination requirement exists. After that, add, remove and
 * state-change events adjust one object-completion requirement per object type, and only
 * RequireableQuestMapObject instances count. A required count rises only when it asked for all
 * matching objects but one. It falls only when it exceeds what the quest now finds, so a lower
 * count set elsewhere is kept.
 */
using UnityEngine;
using UnityEngine.Events;

namespace QuestModel
{
    public class QuestRequirementsBuilder : MonoBehaviour
    {
        protected Quest quest;
        protected QuestRequirements questRequirements;

        public void SetQuest(Quest quest)
        {
            // Listeners of the previously set quest are removed before new ones are added, so
            // calling SetQuest twice on the same map handles each event once.
            if (this.quest != null)
            {
                QuestMap oldMap = this.quest.GetQuestMap();
                oldMap.onObjectAdded.RemoveListener(OnObjectAdded);
                oldMap.onObjectRemoved.RemoveListener(OnObjectRemoved);
                oldMap.onObjectStateChanged.RemoveListener(OnObjectStateChanged);
            }
            this.quest = quest;
            // The quest must not be null, since its requirements and map are read at once.
            this.questRequirements = quest.GetRequirements();
            quest.GetQuestMap().onObjectAdded.AddListener(OnObjectAdded);
            quest.GetQuestMap().onObjectRemoved.AddListener(OnObjectRemoved);
            quest.GetQuestMap().onObjectStateChanged.AddListener(OnObjectStateChanged);

            // Set destination requirement, if not any set yet

            var destinationReq = this.questRequirements.FindOneRequirementByType(QuestRequirements.Rate.OneStar, typeof(QuestRequirementDestination));
            // Checked first, so repeated SetQuest calls on the same quest add no second
            // destination requirement.
            if (destinationReq == null)
            {
                this.questRequirements.AddRequirement(QuestRequirements.Rate.OneStar, new QuestRequirementDestination(quest));
            }
        }

        protected void OnObjectStateChanged(QuestMapObject questMapObject)
        {
            var obj = questMapObject as InitiallyCompletableQuestMapObject;

            // An object that is not initially completed still needs completing, so it is treated
            // as added; an initially completed one is treated as removed. Objects of other types
            // pass both checks untouched.
            if (obj != null && !obj.IsInitiallyCompleted())
            {
                OnObjectAdded(questMapObject);
            }

            if (obj != null && obj.IsInitiallyCompleted())
            {
                OnObjectRemoved(questMapObject);
            }
        }

        protected void OnObjectAdded(QuestMapObject questMapObject)
        {
            if (!(questMapObject is RequireableQuestMapObject))
            {
                return;
            }

            var objectType = questMapObject.GetObjectType();
            var objectCompletionReq = questRequirements.FindObjectCompletionRequirement(QuestRequirements.Rate.OneStar, objectType);
            var requiredObjects = quest.FindAllRequiredObjects(objectType).Count;

            if (objectCompletionReq == null)
            {
                objectCompletionReq = new QuestRequirementObjectCompletion(quest, objectType, requiredObjects);
                questRequirements.AddRequirement(QuestRequirements.Rate.OneStar, objectCompletionReq);
            }
            else if (objectCompletionReq.GetRequired() == (requiredObjects - 1))
            {
                // With 3 matching objects found, a requirement of 2 is raised to 3, while a
                // requirement of 1 stays at 1.
                objectCompletionReq.SetRequired(requiredObjects);
            }
        }

        protected void OnObjectRemoved(QuestMapObject questMapObject)
        {
            if (!(questMapObject is RequireableQuestMapObject))
            {
                return;
            }

            var objectType = questMapObject.GetObjectType();
            var objectCompletionReq = questRequirements.FindObjectCompletionRequirement(QuestRequirements.Rate.OneStar, objectType);
            var requiredObjects = quest.FindAllRequiredObjects(objectType).Count;

            // Required 3 with 2 objects left drops to 2, while required 1 stays. After the last
            // object goes, the requirement remains with 0 required.
            if (objectCompletionReq != null && objectCompletionReq.GetRequired() >= requiredObjects)
            {
                objectCompletionReq.SetRequired(requiredObjects);
            }
        }
    }
}
