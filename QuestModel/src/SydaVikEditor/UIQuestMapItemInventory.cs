/*
 * Ties a group's selected map item to the current quest's inventory. Reading Count counts
 * inventory objects of the selected item's Type and mirrors the result into ViewCount. Setting
 * Count moves the inventory one item toward the requested value, capped at 8. For requireable
 * types it then makes sure a one-star object completion requirement exists and raises its change
 * event. All work goes through LoadingSceneManager.currentQuest, which must be loaded before an
 * instance is created.
 */
using System.Linq;
using QuestModel;
using MarkLight.Views.UI;
using MarkLight;

namespace SydaVikEditor
{
    public class UIQuestMapItemInventory
    {
        public UIQuestMapItemGroup UIQuestMapItemGroup;
        public _int ViewCount = new _int() { Value = 0, DirectValue = 0 };
        /// <summary>
        /// Captured once when the object is built, so a later change of current quest is not seen
        /// by this instance.
        /// </summary>
        QuestInventory QuestInventory = LoadingSceneManager.currentQuest.GetInventory();

        public UIQuestMapItemInventory(UIQuestMapItemGroup uiQuestMapItemGroup)
        {
            UIQuestMapItemGroup = uiQuestMapItemGroup;
            // The getter runs first and refreshes ViewCount, then the setter gets the same value,
            // so no item is added or removed. The requirement step still runs and can create a
            // requirement when items already exist.
            Count = Count;
        }

        public int Count
        {
            get
            {
                // Without an inventory the getter returns 0 and leaves ViewCount as it was.
                if (QuestInventory == null)
                    return 0;

                int count = QuestInventory.FindObjectsOfClass(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, null).Count;
                this.ViewCount.Value = count;
                return count;
            }
            set
            {
                if (QuestInventory == null)
                {
                    this.ViewCount.Value = 0;
                    return;
                }

                var count = QuestInventory.FindObjectsOfClass(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, null).Count;
                // Only one item changes per assignment. Setting 0 when 3 exist removes one,
                // leaving 2, and setting 5 when 2 exist adds one, giving 3.
                if (value < count && count > 0)
                {
                    QuestInventory.RemoveItem(QuestInventory.FindObjectsOfClass(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, null).FirstOrDefault());
                    count--;
                }
                else if (value > count && value <= 8)
                {
                    // The new object comes from EnvironmentReader and is cast with as, so a result
                    // that is not inventoriable is passed on as null.
                    QuestInventory.AddItem(EnvironmentReader.SelectQuestMapElement(this.UIQuestMapItemGroup.SelectedUIQuestMapItem, Utils.Direction.North, 2, 1) as InventoriableQuestMapObject);
                    count++;
                }

                // GetInterface looks the interface up by name and returns null when the type does
                // not implement it, which skips the requirement handling.
                if (this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type.GetInterface("RequireableQuestMapObject") != null)
                {
                    // The requirement is matched on rate OneStar and on the item Type combined
                    // with the slot type resolved from the Slot text.
                    QuestRequirement objectCompletionRequirement = LoadingSceneManager.currentQuest.GetRequirements().FindObjectCompletionRequirement(QuestModel.QuestRequirements.Rate.OneStar, new QuestMapObjectType(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, EnvironmentReader.GetSlotType(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, (string)this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Slot)));
                    if (objectCompletionRequirement == null && count > 0)
                    {
                        // A new requirement starts from the stepped count; an existing one is not
                        // given the new count here.
                        objectCompletionRequirement = new QuestRequirementObjectCompletion(LoadingSceneManager.currentQuest, new QuestMapObjectType(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, EnvironmentReader.GetSlotType(this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Type, (string)this.UIQuestMapItemGroup.SelectedUIQuestMapItem.Slot)), count);
                        LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestModel.QuestRequirements.Rate.OneStar, objectCompletionRequirement);
                    }
                    // The change event fires for a found requirement and for a newly created one
                    // alike.
                    if (objectCompletionRequirement != null)
                        LoadingSceneManager.currentQuest.GetRequirements().onRequirementChanged.Invoke(objectCompletionRequirement);
                }
                // ViewCount gets the stepped count, not the requested value.
                this.ViewCount.Value = count;
            }
        }
    }
}
