/*
 * Describes quest validation errors; each error reports the object type it concerns and, when the
 * error is about one placed object, that object. The placement errors keep the object and derive
 * the type from it. The instance count errors keep only a type, the current count and a bound
 * (minimum or maximum), and return null for the object.
 */
namespace QuestModel
{
    public abstract class QuestError
    {
        public abstract QuestMapObjectType GetQuestMapObjectType();

        /// <summary>
        /// Can be null also thought an specific error
        /// </summary>
        /// <returns></returns>
        public abstract QuestMapObject GetQuestMapObject();
    }

    public class QuestErrorObjectOutsideMap : QuestError
    {
        public QuestMapObject questMapObject;
        public QuestErrorObjectOutsideMap(QuestMapObject questMapObject) : base()
        {
            this.questMapObject = questMapObject;
        }

        public override QuestMapObject GetQuestMapObject()
        {
            return questMapObject;
        }
        /// <summary>
        /// Reads the type through the stored object, so the object must not be null.
        /// </summary>
        public override QuestMapObjectType GetQuestMapObjectType()
        {
            return GetQuestMapObject().GetObjectType();
        }
    }

    public class QuestErrorObjectNotAllowedAtPosition : QuestError
    {
        public QuestMapObject questMapObject;
        public QuestErrorObjectNotAllowedAtPosition(QuestMapObject questMapObject) : base()
        {
            this.questMapObject = questMapObject;
        }

        public override QuestMapObject GetQuestMapObject()
        {
            return questMapObject;
        }
        public override QuestMapObjectType GetQuestMapObjectType()
        {
            return GetQuestMapObject().GetObjectType();
        }
    }

    public class QuestErrorNotEnoughtObjectInstances : QuestError
    {
        public QuestMapObjectType questMapObjectType;
        public int existingCount;
        /// <summary>
        /// The lower bound that the count fell short of; the validator also uses it for the number
        /// of drop zones that the pickables need.
        /// </summary>
        public int minRequired;

        public QuestErrorNotEnoughtObjectInstances(QuestMapObjectType questMapObjectType, int existingCount, int minRequired) : base()
        {
            this.questMapObjectType = questMapObjectType;
            this.existingCount = existingCount;
            this.minRequired = minRequired;
        }

        /// <summary>
        /// A count error concerns a type as a whole, so there is no single object to point to.
        /// </summary>
        public override QuestMapObject GetQuestMapObject()
        {
            return null;
        }

        public override QuestMapObjectType GetQuestMapObjectType()
        {
            return questMapObjectType;
        }

        public int GetMinRequired()
        {
            return minRequired;
        }

        public int GetExistingCount()
        {
            return existingCount;
        }
    }

    public class QuestErrorTooManyObjectInstances : QuestError
    {
        public QuestMapObjectType questMapObjectType;
        public int existingCount;
        /// <summary>
        /// The upper bound that existingCount went over.
        /// </summary>
        public int maxRequired;

        public QuestErrorTooManyObjectInstances(QuestMapObjectType questMapObjectType, int existingCount, int maxRequired) : base()
        {
            this.questMapObjectType = questMapObjectType;
            this.existingCount = existingCount;
            this.maxRequired = maxRequired;
        }

        public override QuestMapObject GetQuestMapObject()
        {
            return null;
        }

        public override QuestMapObjectType GetQuestMapObjectType()
        {
            return questMapObjectType;
        }

        public int GetMaxRequired()
        {
            return maxRequired;
        }

        public int GetExistingCount()
        {
            return existingCount;
        }
    }

}
