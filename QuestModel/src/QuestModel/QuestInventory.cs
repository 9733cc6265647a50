/*
 * Holds the items of a quest or in-game inventory in insertion order, with no item present twice,
 * and raises onChange after every Clear, AddItem and RemoveItem so listeners can react. AddItem of
 * an item already held and RemoveItem of one not held both throw, leaving the list unchanged. The
 * query methods build new lists, so callers may keep or change them without touching the inventory
 * itself.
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
    /**
     * The inventory container used for quest and in-game inventories.
     **/
    public class QuestInventory
    {
        public UnityEvent onChange = new UnityEvent();

        protected List<InventoriableQuestMapObject> inventory = new List<InventoriableQuestMapObject>();

        public ReadOnlyCollection<InventoriableQuestMapObject> GetAllItems()
        {
            return inventory.AsReadOnly();
        }

        public bool Contains(InventoriableQuestMapObject item)
        {
            return inventory.Contains(item);
        }

        public void Clear()
        {
            inventory.Clear();
            // Fires even when the inventory was already empty, so a listener can run with nothing
            // changed.
            onChange.Invoke();
        }

        public bool HasAnyItem()
        {
            return inventory.Count > 0;
        }

        public void AddItem(InventoriableQuestMapObject item)
        {
            if (inventory.Contains(item))
            {
                throw new Exception("Inventory already contains this item.");
            }
            inventory.Add(item);

            onChange.Invoke();
        }

        public void RemoveItem(InventoriableQuestMapObject item)
        {
            if (inventory.Contains(item) == false)
            {
                throw new Exception("Inventory doesn't contain this item.");
            }
            inventory.Remove(item);

            onChange.Invoke();
        }

        public List<InventoriableQuestMapObject> FindRequiredItems(Type objectClassFilter = null, Enum objectSlotFilter = null)
        {
            // Items that are not RequireableQuestMapObject can never count as required and are
            // dropped. objectSlotFilter only takes effect together with objectClassFilter; with no
            // class filter, every required item is returned.
            return new List<InventoriableQuestMapObject>(from t in inventory where (t is RequireableQuestMapObject) 
                && ((RequireableQuestMapObject)t).IsRequired() 
                && (objectClassFilter == null || t.IsInstanceOf(objectClassFilter, objectSlotFilter)) select t);
        }

        public List<InventoriableQuestMapObject> FindObjectsOfClass(Type objectClassFilter, Enum objectSlotFilter = null)
        {
            return new List<InventoriableQuestMapObject>(from t in inventory where t.IsInstanceOf(objectClassFilter, objectSlotFilter) select t);
        }

        public InventoriableQuestMapObject FindOne(Type objectClassFilter, Enum objectSlotFilter = null)
        {
            // Scans in insertion order and stops at the first match, so with two matching items
            // only the earlier-added one is returned; null means none matched.
            foreach (InventoriableQuestMapObject item in GetAllItems())
            {
                if (item.IsInstanceOf(objectClassFilter, objectSlotFilter))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
