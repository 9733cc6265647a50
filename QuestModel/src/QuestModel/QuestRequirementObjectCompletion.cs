using UnityEngine;

namespace QuestModel
{

    public class QuestRequirementObjectCompletion : QuestRequirement
    {

        protected QuestMapObjectType objectType;
        protected int required;

        public QuestRequirementObjectCompletion(Quest quest, QuestMapObjectType objectType, int numberOfRequired) : base()
        {
            // Required objects may sit in the inventory, so they are looked up through the quest
            // rather than the map.
            this.quest = quest; // Quest is used to find required objects, since requirable quest map objects can be located in inventory
            this.objectType = objectType;
            this.required = numberOfRequired;
        }

        public override bool IsPassed()
        {
            // Uses the clamped required count, so removing objects from the map can never make
            // this unreachable.
            return GetCompleted() >= GetRequired();
        }

        public override bool IsEmpty()
        {
            // Also true when no requirable objects of this type exist, since GetRequired clamps to
            // CountAll.
            return GetRequired() == 0;
        }

        public QuestMapObjectType GetObjectType()
        {
            return objectType;
        }
        public int GetRequired()
        {
            // Always retuns minimum between required and total number of requirable object in quest map
            // (too high required would prevent quest from being passed)
            return Mathf.Min(required, CountAll());
        }
        public bool CanSetRequired(int required)
        {
            if (required < 0)
            { return false; }

            if (required > CountAll())
            { return false; }

            return true;
        }

        public void SetRequired(int required)
        {
            if (!CanSetRequired(required))
            { throw (new System.Exception("Invalid number of required objects")); }

            // The raw value is stored; later map changes may lower the effective value through
            // GetRequired.
            this.required = required;

            onChanged.Invoke();
        }

        public int GetCompleted()
        {
            int completedObjects = 0;
            foreach (RequireableQuestMapObject requirableQuestMapObject in quest.FindAllRequiredObjects(objectType))
            {
                if (requirableQuestMapObject.IsRequirementCompleted())
                {
                    completedObjects++;
                }
            }

            return completedObjects;
        }

        public int CountAll()
        {
            return quest.FindAllRequiredObjects(GetObjectType()).Count;
        }
    }

}
