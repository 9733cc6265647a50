/*
 * Keeps quests in memory as QuestDTOs keyed by the hash id of their lowercased name, and leaves
 * persistence to subclasses through the Load and Flush hooks. Save and Remove update the
 * dictionary first and then call the matching Flush hook. The XML file subclass rewrites its whole
 * file on each hook call and then raises onChange. Reads deserialize the stored DTO again on each
 * call. Initialize, or the XML subclass's list overload, fills the dictionary before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace QuestModel
{
    public abstract class QuestRepository
    {
        /// <summary>
        /// The key is QuestDTO.GenerateQuestID of the quest name, so names that differ only by case
        /// share one entry.
        /// </summary>
        protected Dictionary<string, QuestDTO> entities = new Dictionary<string, QuestDTO>();
        public UnityEvent onChange = new UnityEvent();
        /// <summary>
        /// Limits only new entries in Save; an existing name can still be updated when the count is
        /// at the cap.
        /// </summary>
        public int maxQuests = 100;

        public virtual void Initialize()
        {
            LoadEntities();
        }

        public bool ExistsByName(string questName) { return entities.ContainsKey(QuestDTO.GenerateQuestID(questName)); }
        public bool ExistsById(string questId) { return entities.ContainsKey(questId); }

        public Quest GetById(string questId)
        {
            if (! ExistsById(questId)) {
                return null;
            }

            // Deserializes again on every call, so edits to the returned quest reach the stored
            // data only through Save.
            return entities[questId].DeserializeQuest();
        }

        public int Count() { return entities.Count; }
        
        public List<string> GetIds() { return entities.Keys.ToList(); }

        public List<Quest> GetAll()
        {
            List<Quest> entities = new List<Quest>();

            foreach (var entity in this.entities.Values) {
                entities.Add(entity.DeserializeQuest());
            }

            return entities;
        }

        /// <summary>
        /// Trims the name and rejects it when it has fewer than 3 characters. It then stamps the
        /// quest itself with the date, name and id before storing a new DTO. With questNewName the
        /// quest is stored under the new id, and any entry under its previous name stays as it is.
        /// keepOriginalQuestDate keeps the quest's own date; otherwise DateTime.Now is used.
        /// </summary>
        public void Save(Quest quest, string questNewName = null, bool keepOriginalQuestDate = false)
        {
            string name = questNewName ?? quest.GetName();
            DateTime dateTime = keepOriginalQuestDate ? quest.GetLastUpdatedDate() : DateTime.Now;

            name = name.Trim();
            // "  ab " trims to "ab" and throws here, before the quest is changed.
            if (name.Length < 3) {
                throw new Exception("Quest name has to contains at least 3 characters.");
            }
            typeof(Quest).GetField("lastUpdatedDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(quest, dateTime);
            typeof(Quest).GetField("name", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(quest, name);
            typeof(Quest).GetField("id", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(quest, QuestDTO.GenerateQuestID(name));
            var newId = QuestDTO.GenerateQuestID(name);

            var update = ExistsById(newId);
            // The quest has already been renamed and redated here, so it keeps those changes when
            // this throws. Example: with maxQuests 100 and 100 quests stored, saving an existing
            // name updates it, while saving a new name throws.
            if (!update && Count() >= maxQuests) {
                throw new TooManyQuestsException();
            }
            
            // The DTO is built after the reflection writes, so it captures the new name and date.
            this.entities[newId] = new QuestDTO(quest);
            if (update) {
                FlushUpdate(this.entities[newId]);
            }
            else {
                FlushInsert(this.entities[newId]);
            }
        }

        public void Remove(Quest quest)
        {
            // Matches by the quest's current name, not by its id field.
            if (!ExistsByName(quest.GetName())) {
                throw new Exception("Repository doesn't constains enitity with quest name");
            }

            var id = QuestDTO.GenerateQuestID(quest.GetName());
            var questDTO = entities[id];
            entities.Remove(id);

            // The XML subclass ignores this DTO and rewrites the file from the remaining entries.
            FlushDelete(questDTO);
        }

        public Quest Clone(Quest quest, bool resetName = false)
        {
            // Copies the quest by a serialize-and-deserialize round trip; the clone's date is the
            // source date truncated to whole seconds.
            Quest cloneQuest = new QuestDTO(quest).DeserializeQuest();

            if (resetName)
            {
                // With a blank name, the clone cannot pass Save until it is given a name of at
                // least 3 characters.
                typeof(Quest).GetField("name", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cloneQuest, string.Empty);
                typeof(Quest).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cloneQuest, string.Empty);
            }

            return cloneQuest;
        }

        public abstract DateTime GetLastModificationDate();
        protected abstract void LoadEntities();
        protected abstract void FlushInsert(QuestDTO questDTO);
        protected abstract void FlushUpdate(QuestDTO questDTO);
        protected abstract void FlushDelete(QuestDTO questDTO);

        protected QuestRepository() { }

        public class TooManyQuestsException : Exception
        {
            public TooManyQuestsException() : base() { }
        }
    }

    /// <summary>
    /// Persists all entries as one XML file under Application.persistentDataPath. The root quests
    /// element carries lastModificationDate in ticks and one quest child per DTO.
    /// </summary>
    public class XMLFileQuestRepository : QuestRepository
    {
        protected string filename = "quests.xml";
        /// <summary>
        /// Starts at construction time and stays so when the file is missing or lacks the
        /// attribute; SaveEntities resets it to the write time.
        /// </summary>
        protected DateTime lastModificationDate = DateTime.Now;

        public XMLFileQuestRepository(string filename)
        {
            this.filename = filename;
        }

        /// <summary>
        /// Replaces all entries with the given list, with later DTOs winning on a duplicate id, and
        /// writes the file. maxQuests is not checked and onChange is not raised.
        /// </summary>
        public void Initialize(List<QuestDTO> questDTOs)
        {
            entities.Clear();
            for (int i = 0; i < questDTOs.Count; i++)
            {
                entities[questDTOs[i].GetQuestId()] = questDTOs[i];
            }
            SaveEntities();
        }

        public override DateTime GetLastModificationDate()
        {
            return lastModificationDate;
        }

        /// <summary>
        /// Each flush ignores its DTO and rewrites the whole file. onChange fires only after the
        /// write returns, so a failed write raises no event.
        /// </summary>
        protected override void FlushInsert(QuestDTO questDTO)
        {
            SaveEntities();
            onChange.Invoke();
        }
        protected override void FlushUpdate(QuestDTO questDTO)
        {
            SaveEntities();
            onChange.Invoke();
        }
        protected override void FlushDelete(QuestDTO questDTO)
        {
            SaveEntities();
            onChange.Invoke();
        }

        protected override void LoadEntities()
        {
            entities.Clear();

            if (!System.IO.File.Exists(GetFullFilename())) {
                return;
            }

            var repositoryElement = XElement.Load(GetFullFilename());
            if (repositoryElement.Attribute("lastModificationDate") != null) {
               lastModificationDate = new DateTime(long.Parse(repositoryElement.Attribute("lastModificationDate").Value));
            }
            // Elements that fail to parse are skipped, and a later element with the same id
            // replaces an earlier one.
            foreach (var entityElement in repositoryElement.Elements())
            {
                try
                {
                    var questDTO = new QuestDTO(entityElement);
                    entities[questDTO.GetQuestId()] = questDTO;
                }
                catch { } // skip
            }
        }

        protected void SaveEntities()
        {
            lastModificationDate = DateTime.Now;
            var repositoryElement = new XElement("quests");
            repositoryElement.Add(new XAttribute("lastModificationDate", lastModificationDate.Ticks));
            foreach (var entity in entities.Values) 
            {
                repositoryElement.Add(entity.AsXML());
            }

            try
            {
                // Writes to a .tmp file first, then deletes the old file and moves the new one
                // into its place.
                repositoryElement.Save(GetFullFilename() + ".tmp");
            }
            catch (Exception)
            {
                throw;
            }
            if (System.IO.File.Exists(GetFullFilename()))
            {
                System.IO.File.Delete(GetFullFilename());
            }
            System.IO.File.Move(GetFullFilename() + ".tmp", GetFullFilename());
        }

        protected string GetFullFilename()
        {
            return System.IO.Path.Combine(Application.persistentDataPath, filename);
        }
    }
}
