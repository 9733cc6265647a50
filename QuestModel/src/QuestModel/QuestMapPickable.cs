/*
 * Pickable quest object that moves between the map and an inventory and becomes completed when
 * left on a drop zone of its own slot. isCompleted is reset to isInitiallyCompleted by the
 * constructor, by SetIsInitiallyCompleted and by Awake. Leave is the only place that sets it to
 * true by itself. A pickable that starts completed is not required.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace QuestModel
{
	/// <summary>
	/// Class representing the QuestMapObject and a business logic of a PickableObject
	/// that can be placed on the QuestMap.
	/// </summary>
	public class QuestMapPickable : QuestMapObject, RequireableQuestMapObject, InventoriableQuestMapObject, InitiallyCompletableQuestMapObject
	{
		public enum Slot
		{
			A // The pickable object has only one state = "A".
		}

		protected bool isInitiallyCompleted;
		protected bool isCompleted;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public QuestMapPickable(QuestMapPickable.Slot slot, bool isInitiallyCompleted = false)
		{
			this.slot = slot;
			this.isCompleted = this.isInitiallyCompleted = isInitiallyCompleted;
		}

		public bool CanSetInitiallyCompletedState()
		{
			return true;
		}

		public bool IsInitiallyCompleted()
		{
			return this.isInitiallyCompleted;
		}

		public void SetIsInitiallyCompleted(bool isInitiallyCompleted)
		{
			if (!this.CanSetInitiallyCompletedState()) {
				throw new System.Exception("Cannot change initially completed state of this object");
			}

			this.isCompleted = this.isInitiallyCompleted = isInitiallyCompleted;
			this.onStateChanged.Invoke();
		}

		/// <summary>
		/// Removal from the map runs only when the pickable sits on one, so picking a detached
		/// pickable just adds it to the inventory.
		/// </summary>
		public void Pick(QuestInventory toInventory)
		{
			if (this.questMap != null) {
				this.questMap.RemoveObject(this);
			}

			toInventory.AddItem(this);
		}

		public void Leave(QuestInventory fromInventory, QuestMap toQuestMap, Vector2Int onPosition)
		{
			// The drop zone must match this pickable's slot and is removed, so each zone takes one
			// drop.
			QuestMapObject dropZoneObject = toQuestMap.FindOneAtPosition(onPosition, typeof(QuestMapDropZone), this.GetSlot());
			if (dropZoneObject == null) {
				throw new System.Exception("Cannot leave pickable on position without dropzone");
			}

			toQuestMap.RemoveObject(dropZoneObject);

			fromInventory.RemoveItem(this);
			toQuestMap.AddObject(onPosition, this, false);
			this.isCompleted = true;
			this.onStateChanged.Invoke();
		}

		/// <summary>
		/// The new modifier hides the base IsCompleted, so a call through a QuestMapObject
		/// reference does not reach this method.
		/// </summary>
		public new bool IsCompleted()
		{
			return this.isCompleted;
		}

		public bool IsRequired()
		{
			if (this.isInitiallyCompleted) {
				return false;
			}

			return true;
		}

		public bool IsRequirementCompleted()
		{
			return this.IsCompleted();
		}

		public override void Awake()
		{
			base.Awake();
			// Awake discards any completion gained through Leave and returns to the initial state.
			this.isCompleted = this.isInitiallyCompleted;
		}
	}
}
