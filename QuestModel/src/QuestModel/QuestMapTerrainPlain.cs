using UnityEngine;
using Newtonsoft.Json;

namespace QuestModel
{
	/// <summary>
	/// Class representing the Plain Terrain type that is an extension of QuestMapTerrainTile.
	/// </summary>
	public class QuestMapTerrainPlain : QuestMapTerrainTile
	{
		/// <summary>
		/// These slots only vary the plain tile. Every rule that accepts QuestMapTerrainPlain
		/// accepts all three.
		/// </summary>
		public enum Slot
		{
			Primary,
			Path,
			Jetty
		}

		public QuestMapTerrainPlain(QuestMapTerrainPlain.Slot slot = QuestMapTerrainPlain.Slot.Primary)
		{
			this.slot = slot;
		}

		public override QuestMapTerrainTile.TerrainLevel GetLevel()
		{
			return QuestMapTerrainTile.TerrainLevel.Plain;
		}
	}
}
