using UnityEngine;
using Newtonsoft.Json;

namespace QuestModel
{
	/// <summary>
	/// Class representing the QuestMapObject and a business logic of a Teleport
	/// that can be placed on the QuestMap.
	/// </summary>
	public class QuestMapTeleport : QuestMapObject
	{
		/// <summary>
		/// Each slot names a teleport pair. The validation rules require exactly two of each slot
		/// whenever that slot is used.
		/// </summary>
		public enum Slot
		{
			A,
			B,
			C,
			D,
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public QuestMapTeleport(QuestMapTeleport.Slot slot)
		{
			this.slot = slot;
		}
	}
}
