using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuestModel
{
    /**
     * Quest consists of quest map, object container, etc.
     **/
    public class Quest
    {
        protected int questEnvironmentId;
        protected QuestMap questMap;
        protected QuestInventory questInventory;
        protected QuestCollectableBag questCollectableBag;
        protected QuestRequirements questRequirements;
        protected QuestValidator questValidator;

        /// <summary>
        /// Rows come before columns here, the order in which they are passed to QuestMap.
        /// </summary>
        public Quest(int questMapRows, int questMapCols, QuestEnvironment questEnvironment = null) : this(new QuestMap(questMapRows, questMapCols), questEnvironment)
        { }

        protected string id = String.Empty;
        protected string name = String.Empty;
        protected DateTime lastUpdatedDate = new DateTime();

        public Quest(QuestMap questMap, QuestEnvironment questEnvironment = null)
        {
            this.questMap = questMap;
            // Only the environment id is stored, and it is 0 when no environment is given;
            // GetQuestEnvironment looks it up again on every call.
            this.questEnvironmentId = (questEnvironment != null) ? questEnvironment.GetId() : 0;
            this.questInventory = new QuestInventory();
            this.questCollectableBag = new QuestCollectableBag();
            // Requirements and validator hold a back reference, so the map, inventory and bag must
            // already exist when they are created.
            this.questRequirements = new QuestRequirements(this);
            this.questValidator = new QuestValidator(this);
        }

        /**
         * returns the central QuestMap object, e.g. with all terrain tiles, objects, etc.
         * but does not contain the quest inventory (use GetInventory())
         **/
        public QuestMap GetQuestMap()
        {
            return this.questMap;
        }

        /**
         * returns the QuestInventory object that stores items inside the inventory of the player
         * but does not contain items on the map (use GetQuestMap())
         **/
        public QuestInventory GetInventory()
        {
            return this.questInventory;
        }

        public QuestCollectableBag GetCollectableBag()
        {
            return this.questCollectableBag;
        }

        /**
         * returns the QuestRequirements object that stores any quest requirements (such as
         * a minimal code block quantity) to get a trophy bronze/gold/etc.
         * 
         * It's used for displaying them in the UI and also to figure out whether all
         * conditions are met to actually trigger the win condition.
         **/
        public QuestRequirements GetRequirements()
        {
            return this.questRequirements;
        }

        /**
         * Finds all required objects (that is (RequireableQtestMapObject)qmo.IsRequired() == true)
         * Note that specific objectClasses can be included (e.g. "Collectible" and collectibles with specific colors only if objectSlotFilter is
         * given. It will search the entire quest map as well as the inventory.
         **/
        public List<RequireableQuestMapObject> FindAllRequiredObjects(Type objectClassFilter = null, Enum objectSlotFilter = null)
        {
            // Map objects come first, then inventory items, then bag items; the filters are
            // applied the same way to all three.
            List<RequireableQuestMapObject> allItems = new List<RequireableQuestMapObject>();
            foreach(QuestMapObject qmo in GetQuestMap().FindRequiredObjects(objectClassFilter, objectSlotFilter))
            {
                // The cast throws if the map returns something that is not a
                // RequireableQuestMapObject.
                allItems.Add((RequireableQuestMapObject)qmo);
            }

            foreach(QuestMapObject qmo in GetInventory().FindRequiredItems(objectClassFilter, objectSlotFilter))
            {
                allItems.Add((RequireableQuestMapObject)qmo);
            }

            foreach (QuestMapObject qmo in GetCollectableBag().FindRequiredItems(objectClassFilter, objectSlotFilter))
            {
                allItems.Add((RequireableQuestMapObject)qmo);
            }

            return allItems;
        }

        /**
         * Finds all required objects (that is (RequireableQtestMapObject)qmo.IsRequired() == true)
         * Note that specific objectClasses can be included (e.g. "Collectible" and collectibles with specific colors only if objectSlotFilter is
         * given. It will search the entire quest map as well as the inventory.
         **/
        public List<RequireableQuestMapObject> FindAllRequiredObjects(QuestMapObjectType questMapObjectType)
        {
            return FindAllRequiredObjects(questMapObjectType.objectClass, questMapObjectType.objectSlot);
        }

        /**
         * Returns a list of errors found when validating quest. Enabled validations are set in QuestValidator class (private setting).
         **/
        public List<QuestError> GetValidationErrors()
        {
            return questValidator.GetErrors();
        }

        /**
         * Performs a validation check to see if quest is valid, i.e. does not break any
         * (configurable) rules and is not empty, etc. This should always be called before
         * to check whether a quest can be played, etc.
         * Use GetValidationErrors() to retrieve details about the validation issues.
         **/
        public bool IsValid()
        {
            // The map check comes first and does not allow an empty quest, so an empty map fails
            // before the validator's rules are even checked.
            if (questMap.IsValid(ignoreInstanceLimitRequirements: false) == false)
            {
                return false;
            }

            if(questValidator.IsValid() == false)
            {
                return false;
            }

            return true;
        }

        /**
         * Return true if quest can be completed, i.e. contains at least one required object we can collect
         * or a target object we can collect automatically by stepping onto it.
         **/
        public bool IsPlayable()
        {
            if (IsValid() == false)
            {
                /* invalid quests (checked via IsValid() method) are not playable by definition */
                return false;
            }

            if(questMap.FindRequiredObjects().Count > 0)
            {
                return true;
            }

            if(questMap.FindFinalDestinationObjects().Count > 0)
            {
                return true;
            }

            // In the inventory only required pickables count toward being playable; the
            // collectable bag is not consulted.
            if(questInventory.FindRequiredItems(typeof(QuestMapPickable)).Count > 0)
            {
                return true;
            }

            return false;
        }

        /**
         * Sets a (new) quest environment for this quest.
         **/
        public void SetQuestEnvironment(QuestEnvironment questEnvironment)
        {
            // Throws if questEnvironment is null, unlike the constructor, which falls back to id
            // 0.
            this.questEnvironmentId = questEnvironment.GetId();
        }

        /**
         * Returns current quest environment (set via SetQuestEnvironment()).
         **/
        public QuestEnvironment GetQuestEnvironment()
        {
            return QuestEnvironmentRepository.GetInstance().GetById(this.questEnvironmentId, true);
        }

        /**
         * Returns the generated unique id of this quest.
         **/
        public String GetId()
        {
            return this.id;
        }

        /**
         * Returns the user defined name of this quest.
         **/
        public String GetName()
        {
            return this.name;
        }

        /**
         * Returns the last update date of this quest.
         **/
        public DateTime GetLastUpdatedDate()
        {
            return this.lastUpdatedDate;
        }

    }
}
