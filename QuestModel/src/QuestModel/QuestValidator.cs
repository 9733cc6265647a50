/*
 * Collects validation errors for a quest's map: objects reaching outside the map, objects whose
 * placement the validation rules refuse, object counts outside configured limits, and pickable
 * slots with fewer drop zones than required pickables. Errors are rebuilt from the current map on
 * each call, so IsValid runs a full validation.
 */
using System;
using System.Collections.Generic;

namespace QuestModel
{

    public class QuestValidator
    {

        protected Quest quest;
        protected QuestMapValidationRules questMapValidationRules;

        public QuestValidator(Quest quest)
        {
            this.quest = quest;

            questMapValidationRules = new QuestMapValidationRules();
        }

        public bool IsValid()
        {
            return GetErrors().Count == 0;
        }

        public List<QuestError> GetErrors()
        {
            List<QuestError> errors = new List<QuestError>();

            // Errors come out in this order: outside the map, not allowed at position, then
            // instance limits.
            errors.AddRange(GetObjectOutsideMapErrors());
            errors.AddRange(GetObjectNotAllowedAtPositionErrors());

            errors.AddRange(GetObjectInstancesLimitErrors());

            return errors;
        }

        /// <summary>
        /// Uses the map's boundary check on each object's full boundaries, not just its position.
        /// </summary>
        protected List<QuestError> GetObjectOutsideMapErrors()
        {
            QuestMap questMap = quest.GetQuestMap();
            List<QuestError> errors = new List<QuestError>();
            foreach (QuestMapObject questMapObject in questMap.GetAllObjects())
            {
                if (!questMap.CheckBoundaries(questMapObject.GetBoundaries()))
                {
                    errors.Add(new QuestErrorObjectOutsideMap(questMapObject));
                }
            }
            return errors;
        }

        protected List<QuestError> GetObjectNotAllowedAtPositionErrors()
        {
            QuestMap questMap = quest.GetQuestMap();
            List<QuestError> errors = new List<QuestError>();
            foreach (QuestMapObject questMapObject in questMap.GetAllObjects())
            {
                // Each object is tested at the position it already holds.
                if (!questMapValidationRules.CheckPlacementPermissions(questMap, questMapObject.GetPosition(), questMapObject, null))
                {
                    errors.Add(new QuestErrorObjectNotAllowedAtPosition(questMapObject));
                }
            }
            return errors;
        }

        protected List<QuestError> GetObjectInstancesLimitErrors()
        {
            QuestMap questMap = quest.GetQuestMap();
            List<QuestError> errors = new List<QuestError>();

            // Map object type limits
            foreach (QuestMapObjectInstanceLimitRequirement requirement in questMapValidationRules.GetInstanceLimitRequirements())
            {
                // An unmet limit is checked separately for too many and too few instances, and an
                // error is added for each check that holds, carrying the current count.
                if (!requirement.IsRequirementMet(quest.GetQuestMap()))
                {
                    if (requirement.AreTooManyInstances(questMap))
                    { errors.Add(new QuestErrorTooManyObjectInstances(requirement.GetObjectType(), requirement.CountInstances(questMap, null), requirement.GetMaxNumberOfInstances())); }

                    if (requirement.AreNotEnoughInstances(questMap))
                    { errors.Add(new QuestErrorNotEnoughtObjectInstances(requirement.GetObjectType(), requirement.CountInstances(questMap, null), requirement.GetMinNumberOfInstances())); }
                }
            }

            // Pickables vs dropzones
            foreach (QuestMapPickable.Slot slot in Enum.GetValues(typeof(QuestMapPickable.Slot)))
            {
                // For each pickable slot, the drop zones of that slot must at least match the
                // required pickables on the map plus those in the inventory. Example: 2 required
                // pickables on the map and 1 in the inventory against 2 drop zones adds a
                // not-enough error with count 2 and minimum 3.
                QuestMapObjectType pickableType = new QuestMapObjectType(typeof(QuestMapPickable), slot);
                QuestMapObjectType dropZoneType = new QuestMapObjectType(typeof(QuestMapDropZone), slot);
                int existingDropZones = quest.GetQuestMap().FindObjectsOfClass(dropZoneType.objectClass, dropZoneType.objectSlot).Count;
                int requiredDropZones = (
                    quest.GetQuestMap().FindRequiredObjects(pickableType.objectClass, pickableType.objectSlot).Count
                    + quest.GetInventory().FindRequiredItems(pickableType.objectClass, pickableType.objectSlot).Count
                );
                if (existingDropZones < requiredDropZones)
                { errors.Add(new QuestErrorNotEnoughtObjectInstances(dropZoneType, existingDropZones, requiredDropZones)); }
            }

            return errors;
        }

    }

}
