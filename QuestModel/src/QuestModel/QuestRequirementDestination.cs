/*
 * A requirement that passes when the main character stands inside the boundaries of any final
 * destination object on the quest map. It reads the map afresh on every call and never uses the
 * processed solution, so Process is not needed before IsPassed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuestModel
{

    public class QuestRequirementDestination : QuestRequirement
    {

        public QuestRequirementDestination(Quest quest) : base()
        {
            this.quest = quest;
        }

        public override bool IsPassed()
        {
            // Relies on the map holding at least one main-slot character, because
            // FindMainCharacter takes the first result.
            Vector2Int mainCharacterPosition = FindMainCharacter().GetPosition();

            foreach (QuestMapObject destinationObject in GetDestinations())
            {
                if (destinationObject.GetBoundaries().Contains(mainCharacterPosition))
                { return true; }
            }

            return false;
        }
        public override bool IsEmpty()
        {
            // A map with no destination objects makes this requirement empty.
            return GetDestinations().Count == 0;
        }

        public List<QuestMapObject> GetDestinations()
        {
            return quest.GetQuestMap().FindFinalDestinationObjects(null, null);
        }

        public HashSet<QuestMapObjectType> GetDestinationTypes()
        {
            HashSet<QuestMapObjectType> existingDestinationTypes = new HashSet<QuestMapObjectType>();

            foreach (var destinationObject in GetDestinations())
            {
                existingDestinationTypes.Add(destinationObject.GetObjectType());
            }
            return existingDestinationTypes;
        }

        protected QuestMapCharacter FindMainCharacter()
        {
            return (QuestMapCharacter)quest.GetQuestMap().FindObjectsOfClass(
                typeof(QuestMapCharacter),
                QuestMapCharacter.Slot.Main
            )[0];
        }
    }

}
