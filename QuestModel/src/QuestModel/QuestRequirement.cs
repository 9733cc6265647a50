using UnityEngine.Events;

namespace QuestModel
{
    /// <summary>
    /// Base for star-rating conditions; subclasses that read the solution need Process to run
    /// first.
    /// </summary>
    public abstract class QuestRequirement
    {

        public UnityEvent onChanged = new UnityEvent();

        protected Quest quest;
        protected IQuestSolution questSolution;
        protected bool isProcessed;

        protected QuestRequirement()
        {

        }

        /// <summary>
        /// Process solution related stuff prior to checking IsPassed
        /// </summary>
        /// <param name="quest"></param>
        /// <param name="questSolution"></param>
        public void Process(Quest quest, IQuestSolution questSolution)
        {
            this.quest = quest;
            this.questSolution = questSolution;
            this.isProcessed = true;
        }

        /// <summary>
        /// Returns true, if quest requirement is satisfied.
        /// Takes solution into account (current state of user's works),
        /// thus process the solution in advance
        /// </summary>
        /// <returns></returns>
        public abstract bool IsPassed();
        /// <summary>
        /// True when the requirement imposes nothing, so it is ignored when counting which rates
        /// have requirements.
        /// </summary>
        public abstract bool IsEmpty();


    }

}
