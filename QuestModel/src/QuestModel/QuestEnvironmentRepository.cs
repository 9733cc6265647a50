/*
 * Unity asset that lists the available quest environments plus a fallback, and resolves ids to
 * those entries. The asset becomes the static instance only when Initialize is called; GetInstance
 * returns null before that, and a later Initialize replaces it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace QuestModel
{
    [CreateAssetMenu(fileName = "QuestEnvironmentRepository", menuName = "Scottie/QuestEnvironmentRepository")]
    public class QuestEnvironmentRepository : ScriptableObject
    {
        [SerializeField] protected List<QuestEnvironment> environments = new List<QuestEnvironment>();
        [SerializeField] protected QuestEnvironment defaultEnvironment;

        protected static QuestEnvironmentRepository instance;

        public static QuestEnvironmentRepository GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Linear scan where the first match wins; an unknown id yields defaultEnvironment, or null
        /// when the caller passes false.
        /// </summary>
        public QuestEnvironment GetById(int id, bool returnDefaultIfNotExists = true)
        {
            foreach (var env in environments)
            {
                if (env.GetId() == id)
                {
                    return env;
                }
            }
            if (returnDefaultIfNotExists)
            {
                return defaultEnvironment;
            }
            return null;
        }

        public QuestEnvironment GetByQuest(Quest quest)
        {
            // Maps the quest's environment onto this asset's registered entry with the same id.
            return GetById(quest.GetQuestEnvironment().GetId()) ?? defaultEnvironment;
        }
        
        public ReadOnlyCollection<QuestEnvironment> GetAll()
        {
            return environments.AsReadOnly();
        }

        public void Initialize()
        {
            instance = this;
        }
    }
}
