using UnityEngine;

namespace QuestModel
{
	/// <summary>
	/// Class representing the Hill Terrain type that is an extension of QuestMapTerrainTile.
	/// </summary>
	public class QuestMapTerrainHill : QuestMapTerrainTile
	{
		/// <summary>
		/// Hills have one visual slot. Placement rules go by terrain class, not by this slot.
		/// </summary>
		public enum Slot
		{
			Primary,
		}

		public QuestMapTerrainHill(QuestMapTerrainHill.Slot slot = QuestMapTerrainHill.Slot.Primary)
		{
			this.slot = slot;
		}

		public override QuestMapTerrainTile.TerrainLevel GetLevel()
		{
			return QuestMapTerrainTile.TerrainLevel.Hill;
		}
	}
}
