/*
 * Holds one quest in storable form: its name, its last-update time as DateTime ticks, and the
 * quest body as a Base64 string from QuestByteSerializer. A DTO can be built from a live Quest,
 * from raw values, or from a quest XML element, and AsXML writes the same three attributes back,
 * so the two formats round-trip. DeserializeQuest rebuilds the Quest and then overwrites its id,
 * name and date from the DTO's own fields, so those fields win over whatever the payload holds.
 */
using System;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;

namespace QuestModel
{
    [Serializable]
    public class QuestDTO
    {
        [SerializeField] protected string questName;
        [SerializeField] protected long questDate;
        [SerializeField] protected string questData;

        /// <summary>
        /// Not marked for Unity serialization; GetQuestSerializer recreates it when it is null, and
        /// DeserializeQuest goes through that getter.
        /// </summary>
        protected QuestByteSerializer questSerializer = new QuestByteSerializer();

        public QuestDTO(Quest quest)
        {
            questName = quest.GetName();
            questDate = quest.GetLastUpdatedDate().Ticks;
            questData = questSerializer.SerializeToBase64(quest);
        }

        public QuestDTO(string questName, DateTime questDate, string questData)
        {
            this.questName = questName;
            this.questDate = questDate.Ticks;
            this.questData = questData;
        }

        /// <summary>
        /// A missing attribute throws NullReferenceException and a non-numeric lastUpdatedDate
        /// throws FormatException; the XML repository loader skips such elements.
        /// </summary>
        public QuestDTO(XElement questXML)
        {
            questData = questXML.Attribute("data").Value;
            questName = questXML.Attribute("name").Value;
            questDate = long.Parse(questXML.Attribute("lastUpdatedDate").Value);
        }

        public string GetQuestId() { return GenerateQuestID(questName); }
        public string GetQuestName() { return questName; }
        public DateTime GetQuestDate()
        {
            // Drops sub-second ticks, so 10:15:30.750 comes back as 10:15:30. The Kind is always
            // Unspecified, because a DateTime built from ticks alone has that kind.
            var cleanDateTime = new DateTime(questDate);
            return new DateTime(
                    cleanDateTime.Year,
                    cleanDateTime.Month,
                    cleanDateTime.Day,
                    cleanDateTime.Hour,
                    cleanDateTime.Minute,
                    cleanDateTime.Second,
                    cleanDateTime.Kind
                );
        }
        public string GetQuestData() { return questData; }

        public Quest DeserializeQuest()
        {
            var quest = GetQuestSerializer().DeserializeFromBase64(questData);
            typeof(Quest).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(quest, GetQuestId());
            typeof(Quest).GetField("name", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(quest, GetQuestName());
            typeof(Quest).GetField("lastUpdatedDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(quest, GetQuestDate());
            return quest;
        }

        public XElement AsXML()
        {
            var questElement = new XElement("quest");
            questElement.SetAttributeValue("name", questName);
            questElement.SetAttributeValue("lastUpdatedDate", questDate);
            questElement.SetAttributeValue("data", questData);
            return questElement;
        }

        /// <summary>
        /// Lowercases before hashing, so "Dragon Cave" and "dragon cave" get the same id; a null
        /// name throws.
        /// </summary>
        public static string GenerateQuestID(string questName)
        {
            return DojoCloudService.GetSHA256Hash(questName.ToLower());
        }

        protected QuestByteSerializer GetQuestSerializer() {
            questSerializer = questSerializer ?? new QuestByteSerializer();
            return questSerializer;
        }
    }
}
