using UnityEngine;

namespace QuestModel
{
	/// <summary>
	/// A goal marker. Only the Finish slot counts as a final destination.
	/// </summary>
	public class QuestMapSpecial : QuestMapObject, DestinationableQuestMapObject
	{
		public enum Slot
		{
			EnvelopeA, // Envelope one starting the battleship part of the quest
			EnvelopeB, // Envelope two starting the battleship part of the quest
			Finish, // Narrative part of the quest is finished
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public QuestMapSpecial(QuestMapSpecial.Slot slot)
		{
			this.slot = slot;
		}

		/// <summary>
		/// EnvelopeA and EnvelopeB are destinations but not final ones, so this returns false for
		/// them.
		/// </summary>
		public bool IsFinalDestination()
		{
			if ((QuestMapSpecial.Slot)this.slot == QuestMapSpecial.Slot.Finish) {
				return true;
			}

			return false;
		}
	}
}
