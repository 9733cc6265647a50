/*
 * Keeps the collectibles held during a quest in insertion order, with no item present twice, and
 * raises onChange after every Clear, AddItem and RemoveItem so listeners can refresh. Adding an
 * item already held, or removing one not held, throws and leaves the list unchanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace QuestModel
{
    public class QuestCollectableBag
    {
        public UnityEvent onChange = new UnityEvent();

        protected List<QuestMapCollectible> bag = new List<QuestMapCollectible>();

        public ReadOnlyCollection<QuestMapCollectible> GetAllItems()
        {
            return bag.AsReadOnly();
        }

        public bool Contains(QuestMapCollectible item)
        {
            return bag.Contains(item);
        }

        public void Clear()
        {
            bag.Clear();
            // The event fires even when the bag was already empty, so listeners may be called with
            // nothing changed.
            onChange.Invoke();
        }

        public void AddItem(QuestMapCollectible item)
        {
            if (bag.Contains(item))
            {
                throw new Exception("Bag already contains this item.");
            }
            bag.Add(item);

            onChange.Invoke();
        }

        public void RemoveItem(QuestMapCollectible item)
        {
            if (bag.Contains(item) == false)
            {
                throw new Exception("Inventory doesn't contain this item.");
            }
            bag.Remove(item);

            onChange.Invoke();
        }

        public List<QuestMapCollectible> FindRequiredItems(Type objectClassFilter = null, Enum objectSlotFilter = null)
        {
            // Null entries are skipped and every other entry is cast to RequireableQuestMapObject.
            // The slot filter applies only together with a class filter, so passing only
            // objectSlotFilter returns every required item.
            return new List<QuestMapCollectible>(from t in bag where t != null && ((RequireableQuestMapObject)t).IsRequired() && (objectClassFilter == null || t.IsInstanceOf(objectClassFilter, objectSlotFilter)) select t);
        }

        public List<QuestMapCollectible> FindObjectsOfClass(Type objectClassFilter, Enum objectSlotFilter = null)
        {
            return new List<QuestMapCollectible>(from t in bag where t.IsInstanceOf(objectClassFilter, objectSlotFilter) select t);
        }
    }
}
