/*
 * Abstract terrain tile base: each subclass stores its own slot enum and reports a fixed terrain
 * level.
 */
using System;
using UnityEngine;

namespace QuestModel
{
	public abstract partial class QuestMapTerrainTile : QuestMapElement
	{
		protected System.Enum slot;

		public abstract TerrainLevel GetLevel();

		protected QuestMapTerrainTile() { }

		public System.Enum GetSlot()
		{
			return this.slot;
		}

		public string GetSlotName()
		{
			return this.slot.ToString();
		}
	}
}
