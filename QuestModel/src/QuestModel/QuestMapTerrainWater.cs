using UnityEngine;
using Newtonsoft.Json;

namespace QuestModel
{
	/// <summary>
	/// Class representing the Water Terrain type that is an extension of QuestMapTerrainTile.
	/// </summary>
	public class QuestMapTerrainWater : QuestMapTerrainTile
	{
		/// <summary>
		/// Both water slots are treated the same by placement rules, which check the terrain class
		/// only.
		/// </summary>
		public enum Slot
		{
			Primary,
			Secondary,
		}

		public QuestMapTerrainWater(QuestMapTerrainWater.Slot slot = QuestMapTerrainWater.Slot.Primary)
		{
			this.slot = slot;
		}

		public override QuestMapTerrainTile.TerrainLevel GetLevel()
		{
			return QuestMapTerrainTile.TerrainLevel.Water;
		}
	}
}
