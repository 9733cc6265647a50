namespace QuestModel
{
	public abstract partial class QuestMapTerrainTile
	{
		/// <summary>
		/// Height of a tile or object. The water kinds share the lowest level and Plain is the
		/// Normal ground level, so the move, jump and bridge rules compare them directly.
		/// </summary>
		public enum TerrainLevel
		{
			Sea = 0,
			Lake = Sea,
			Water = Sea,
			Normal = 1,
			Plain = Normal,
			Hill = 2
		}
	}
}
