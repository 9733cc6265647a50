using UnityEngine;
using System.Collections.Generic;

namespace QuestModel
{
    /// <summary>
    /// Class representing the instance requirement of a QuestMapObject placed on the QuestMap by a user.
    /// </summary>
    public class QuestMapObjectInstanceLimitRequirement
    {
        /// <summary>
        /// The class and slot are paired, so a limit on one teleport slot does not count the
        /// others.
        /// </summary>
        protected QuestMapObjectType subjectQuestMapObjectType;

        protected bool isRequired;
        protected int minNumberOfInstances;
        protected int maxNumberOfInstances;

        public QuestMapObjectInstanceLimitRequirement(System.Type subjectQuestMapObjectClass, System.Enum subjectQuestMapObjectSlot, bool isRequired, int minNumberOfInstances, int maxNumberOfInstances)
        {
            this.subjectQuestMapObjectType = new QuestMapObjectType(subjectQuestMapObjectClass, subjectQuestMapObjectSlot);
            this.isRequired = isRequired;
            this.minNumberOfInstances = minNumberOfInstances;
            this.maxNumberOfInstances = maxNumberOfInstances;
        }

        public bool IsApplicableTo(QuestMapObject questMapObject)
        {
            // Instance matching goes by class and slot, so a null slot in the type depends on how
            // IsInstanceOf treats it.
            return questMapObject.IsInstanceOf(this.subjectQuestMapObjectType);
        }

        /// <summary>
        /// Checks the count of the instances of the object by counting the existing instances and does it
        /// comparison with the max amount of instances if the object is added into the questMap.
        /// Does not take into account the invalidity of the add due to the repeat of the instance.
        /// </summary>
        public bool CanBeAdded(QuestMap questMap, QuestMapObject questMapObject, QuestMapObject ignoreExistanceOfObject = null)
        {
            if (!this.IsApplicableTo(questMapObject)) {
                return false;
            }

            // The object being added and the ignored one are left out of the count. Counting from
            // the rest, the map may then hold max-1, so one more makes max.
            int objectCount = this.CountInstances(questMap, new List<QuestMapObject>() { questMapObject, ignoreExistanceOfObject });
            // Example with max 2 and one other teleport A already present: the count is 1, so
            // adding is allowed. With two present it is refused.
            if (objectCount >= this.maxNumberOfInstances) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the questMap meets the requirement and does not have too many instances of the object or
        /// does not have a shortage of the instances of the object when "isRequired" setting is set to "true".
        /// </summary>
        public bool IsRequirementMet(QuestMap questMap)
        {
            if (this.AreTooManyInstances(questMap)) {
                return false;
            }

            if (this.AreNotEnoughInstances(questMap)) {
                return false;
            }

            return true;
        }

        public bool AreTooManyInstances(QuestMap questMap)
        {
            int objectCount = this.CountInstances(questMap);
            return objectCount > this.maxNumberOfInstances;
        }

        public bool AreNotEnoughInstances(QuestMap questMap)
        {
            int objectCount = this.CountInstances(questMap);
            // An optional kind that is absent passes. A present one must still reach the minimum,
            // so a single teleport A fails the minimum of 2.
            if (!this.isRequired && objectCount == 0) {
                return false;
            }

            return objectCount < this.minNumberOfInstances;
        }

        public bool IsRequired()
        {
            return this.isRequired;
        }

        public int GetMinNumberOfInstances()
        {
            return this.minNumberOfInstances;
        }

        public int GetMaxNumberOfInstances()
        {
            return this.maxNumberOfInstances;
        }

        public QuestMapObjectType GetObjectType()
        {
            return this.subjectQuestMapObjectType;
        }

        public int CountInstances(QuestMap questMap, List<QuestMapObject> ignoreExistenceOfObjects = null)
        {
            // A null list means nothing is ignored. Null entries in the list only cause objects to
            // be skipped if they compare equal.
            ignoreExistenceOfObjects = ignoreExistenceOfObjects ?? new List<QuestMapObject>();
            int count = 0;
            foreach (QuestMapObject obj in questMap.GetAllObjects()) {
                if (ignoreExistenceOfObjects.Contains(obj)) {
                    continue;
                }

                if (obj.IsInstanceOf(this.subjectQuestMapObjectType)) {
                    count++;
                }
            }

            return count;
        }
    }
}
