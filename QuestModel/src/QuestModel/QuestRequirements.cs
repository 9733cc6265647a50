/*
 * Holds a quest's requirements grouped by star rate and computes the rate that a solution earns.
 * Every rate gets its own list at construction, so a lookup by any defined rate always finds a
 * list. Adding or removing a requirement wires or unwires listeners on its onChanged, which
 * forward to onRequirementChanged and onChanged. Each add or remove then raises the matching added
 * or removed event followed by onChanged. Rating processes each requirement with the solution and
 * checks the rates in ascending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace QuestModel
{

    public class QuestMapRequirementEvent : UnityEvent<QuestRequirement> { }

    public class QuestRequirements
    {

        public enum Rate
        {
            OneStar = 1,
            TwoStars = 2,
            ThreeStars = 3,
        }

        protected Quest quest;
        protected Dictionary<Rate, List<QuestRequirement>> requirements = new Dictionary<Rate, List<QuestRequirement>>();
        /// <summary>
        /// Keeps the exact delegate instances attached to each requirement, because RemoveListener
        /// needs those same instances to detach them.
        /// </summary>
        protected Dictionary<QuestRequirement, UnityAction[]> requirementListeners = new Dictionary<QuestRequirement, UnityAction[]>();

        public UnityEvent onChanged = new UnityEvent();
        public QuestMapRequirementEvent onRequirementAdded = new QuestMapRequirementEvent();
        public QuestMapRequirementEvent onRequirementRemoved = new QuestMapRequirementEvent();
        public QuestMapRequirementEvent onRequirementChanged = new QuestMapRequirementEvent();

        public QuestRequirements(Quest quest)
        {
            this.quest = quest;

            foreach (Rate rate in Enum.GetValues(typeof(Rate)))
            {
                requirements.Add(rate, new List<QuestRequirement>());
            }
        }

        public void AddRequirement(Rate forRate, QuestRequirement questRequirement)
        {
            this.requirements[forRate].Add(questRequirement);

            OnRequirementAdded(questRequirement);
        }

        public List<QuestRequirement> GetRequirements(Rate forRate)
        {
            return this.requirements[forRate];
        }

        public bool HasRequirements(Rate forRate, bool onlyNonEmpty = true)
        {
            foreach (QuestRequirement requirement in GetRequirements(forRate))
            {
                // With onlyNonEmpty true, only a requirement whose IsEmpty is false counts; with
                // false, any entry in the list counts.
                if (!requirement.IsEmpty() || !onlyNonEmpty)
                {
                    return true;
                }
            }

            return false;
        }
        public bool HasAnyRequirements()
        {
            // Counts only non-empty requirements, at any of the three rates.
            return HasRequirements(Rate.OneStar) | HasRequirements(Rate.TwoStars) | HasRequirements(Rate.ThreeStars);
        }

        public void RemoveRequirement(Rate fromRate, QuestRequirement questRequirement)
        {
            // Removing a requirement that is not in that rate's list throws instead of raising
            // events.
            if (!requirements[fromRate].Contains(questRequirement))
            { throw (new System.Exception("Quest requirements doesn't containt this requirement")); }

            requirements[fromRate].Remove(questRequirement);

            OnRequirementRemoved(questRequirement);
        }

        public List<QuestRequirement> FindRequirementsByType(Rate forRate, Type type)
        {
            // Matches the exact runtime type, so subclasses of the given type are not returned.
            return new List<QuestRequirement>(

                GetRequirements(forRate).Where(t => t.GetType().Equals(type))

            );
        }

        public QuestRequirement FindOneRequirementByType(Rate forRate, Type type)
        {
            List<QuestRequirement> requirementsOfType = FindRequirementsByType(forRate, type);

            if (requirementsOfType.Count >= 1)
            { return requirementsOfType[0]; }

            return null;
        }

        public QuestRequirementObjectCompletion FindObjectCompletionRequirement(Rate forRate, QuestMapObjectType questMapObjectType)
        {
            foreach (var questRequirement in FindRequirementsByType(forRate, typeof(QuestRequirementObjectCompletion)))
            {
                if (((QuestRequirementObjectCompletion)questRequirement).GetObjectType().Equals(questMapObjectType))
                {
                    return (QuestRequirementObjectCompletion)questRequirement;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if all of quest's requirements of given rate are satisfied
        /// </summary>
        /// <param name="rate"></param>
        /// <returns></returns>
        public bool HasPassedAllRequirementsForRate(Rate rate, IQuestSolution solution)
        {
            // Each requirement is processed with the solution just before it is checked; a rate
            // with an empty list passes.
            foreach (QuestRequirement questRequirement in GetRequirements(rate))
            {
                questRequirement.Process(quest, solution);
                if (!questRequirement.IsPassed())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true if contains non-basic requirements
        /// </summary>
        /// <returns></returns>
        public bool HasAdvancedRequirements()
        {
            return HasRequirements(Rate.TwoStars) || HasRequirements(Rate.ThreeStars);
        }

        /// <summary>
        /// Returns rate or null, if failed
        /// </summary>
        public Rate? CalculateRate(IQuestSolution solution)
        {
            // When no rate holds a non-empty requirement, every solution gets three stars.
            if (!HasAnyRequirements())
            {
                return Rate.ThreeStars;
            }

            Rate? calculatedRate = null;

            // Rates are visited from OneStar upward, since Enum.GetValues orders them by value.
            // The first rate that fails stops the loop, and the best rate reached so far is
            // returned; a rate whose requirements are all empty passes without raising the result.
            // Example: OneStar passing with a real requirement, TwoStars empty and ThreeStars
            // failing gives OneStar; a failing OneStar gives null.
            foreach (Rate rate in Enum.GetValues(typeof(Rate)))
            {
                if (!HasPassedAllRequirementsForRate(rate, solution))
                {
                    return calculatedRate;
                }

                if (HasRequirements(rate))
                {
                    calculatedRate = rate;
                }
            }

            return calculatedRate;
        }

        protected void OnRequirementAdded(QuestRequirement questRequirement)
        {
            // Each listener captures its requirement, so the forwarded event names which
            // requirement changed.
            UnityAction requirementChangedListener = () => {
                onRequirementChanged.Invoke(questRequirement);
            };
            UnityAction changedListener = () => {
                onChanged.Invoke();
            };
            questRequirement.onChanged.AddListener(requirementChangedListener);
            questRequirement.onChanged.AddListener(changedListener);
            requirementListeners[questRequirement] = new UnityAction[] { requirementChangedListener, changedListener };

            onRequirementAdded.Invoke(questRequirement);
            onChanged.Invoke();
        }

        protected void OnRequirementRemoved(QuestRequirement questRequirement)
        {
            UnityAction[] listeners;
            // A requirement with no stored listeners is still reported as removed.
            if (requirementListeners.TryGetValue(questRequirement, out listeners))
            {
                foreach (UnityAction listener in listeners)
                {
                    questRequirement.onChanged.RemoveListener(listener);
                }
                requirementListeners.Remove(questRequirement);
            }

            onRequirementRemoved.Invoke(questRequirement);
            onChanged.Invoke();
        }

    }

}
