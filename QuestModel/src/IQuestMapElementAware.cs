using UnityEngine;
using QuestModel;


	/// <summary>
	/// Implement on components that need their map element and tile before joining the scene.
	/// </summary>
	public interface IQuestMapElementAware {

		/**
		 * Called before adding map element to QuestScene.
		 */
		void BindQuestMapElement(QuestMap questMap, QuestMapElement questMapElement, Vector2Int tilePosition);

	}
