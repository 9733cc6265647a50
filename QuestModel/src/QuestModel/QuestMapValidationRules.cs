/*
 * Holds the fixed rule set that decides where quest map objects may be placed and how many of each
 * may exist. The constructor fills two lists once per instance: count requirements, which must all
 * hold, and placement permissions, of which any single granting entry is enough.
 * CheckPlacementPermissions and CheckInstanceLimitRequirements judge one object being put onto the
 * map. Both accept an object to ignore, so that an existing object being moved or resized does not
 * count against itself. CheckInstanceLimitRequirementsForWholeQuestMap validates the whole map
 * against every count rule.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QuestModel
{
	/// <summary>
	/// Class representing the validation rules of QuestBlockMap by holding
	/// all the rules thet are applicable to QuestMapObjects. The list of rules
	/// is filled on the first mention of this class that is expecting that there
	/// is a static class configuration that is known in this module.
	/// </summary>
	public class QuestMapValidationRules
	{
		/// <summary>
		/// These entries are alternatives: placement is allowed when any applicable entry grants
		/// it, so adding an entry can only widen where objects may go.
		/// </summary>
		protected List<QuestMapObjectPlacementPermission> placementPermissions = new List<QuestMapObjectPlacementPermission>();

		/// <summary>
		/// Each entry binds a class and slot to a count range, and all entries must hold at once
		/// for the map to be valid.
		/// </summary>
		protected List<QuestMapObjectInstanceLimitRequirement> instanceLimitRequirements = new List<QuestMapObjectInstanceLimitRequirement>();

		/// <summary>
		/// Standard constructor, that fills all the placement permissions and instance limit requirements.
		/// </summary>
		public QuestMapValidationRules()
		{
			// The main character is required with min and max 1, so the map needs exactly one of
			// them. Zero fails AreNotEnoughInstances because isRequired is true, and two fail
			// AreTooManyInstances.
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, true, 1, 1));
			// Characters A, B and C are optional with max 1, so zero or one per slot passes.
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapCharacter), QuestMapCharacter.Slot.A, false, 0, 1));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapCharacter), QuestMapCharacter.Slot.B, false, 0, 1));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapCharacter), QuestMapCharacter.Slot.C, false, 0, 1));
			// Teleports are optional but have min and max 2, so each slot holds a pair or nothing.
			// Zero passes because AreNotEnoughInstances skips an optional slot with no instances;
			// 1 fails as 1 < 2; 2 passes; 3 fails as 3 > 2.
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapTeleport), QuestMapTeleport.Slot.A, false, 2, 2));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapTeleport), QuestMapTeleport.Slot.B, false, 2, 2));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapTeleport), QuestMapTeleport.Slot.C, false, 2, 2));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapTeleport), QuestMapTeleport.Slot.D, false, 2, 2));
			// Activators are optional and limited to one per slot.
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapActivator), QuestMapActivator.Slot.A, false, 0, 1));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapActivator), QuestMapActivator.Slot.B, false, 0, 1));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapActivator), QuestMapActivator.Slot.C, false, 0, 1));
			this.instanceLimitRequirements.Add(new QuestMapObjectInstanceLimitRequirement(typeof(QuestMapActivator), QuestMapActivator.Slot.D, false, 0, 1));

			// Obstacle
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapObstacle), null, typeof(QuestMapTerrainPlain)));
			// Each terrain permission accepts a single terrain class, so an object allowed on both
			// plain and hill needs one entry per terrain. Without a required object class, the
			// covered cells must hold no other object.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapObstacle), null, typeof(QuestMapTerrainHill)));

			// Island
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapIsland), null, typeof(QuestMapTerrainWater)));

			// Character
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain)));
			// Entries naming a required class admit the main character only when every other
			// object on its cells is of that class and at least one such object is present.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainHill)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain), typeof(QuestMapCheckpoint)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainHill), typeof(QuestMapCheckpoint)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain), typeof(QuestMapDropZone)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainHill), typeof(QuestMapDropZone)));
			// Sharing cells with a track is allowed on plain only, which matches the track's own
			// plain-only entries at the end.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain), typeof(QuestMapTrack)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain), typeof(QuestMapPickable)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainHill), typeof(QuestMapPickable)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain), typeof(QuestMapCollectible)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainHill), typeof(QuestMapCollectible)));

			// Character on water platform
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainWater), typeof(QuestMapBridge)));
			// A character on a bridge may stand over water, plain or hill, and each entry checks
			// one terrain type, so three entries are needed.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainPlain), typeof(QuestMapBridge)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainHill), typeof(QuestMapBridge)));
			// Without a bridge, the main character is admitted on water only when its cells hold
			// character A, B or C and nothing else.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainWater), typeof(QuestMapCharacter), QuestMapCharacter.Slot.A));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainWater), typeof(QuestMapCharacter), QuestMapCharacter.Slot.B));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main, typeof(QuestMapTerrainWater), typeof(QuestMapCharacter), QuestMapCharacter.Slot.C));

			// Mistakes on water platform
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.A, typeof(QuestMapTerrainWater)));
			// Characters A, B and C may stand on water alone or with the main character, mirroring
			// the main character's water entries so that the check passes whichever of the two is
			// being placed.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.A, typeof(QuestMapTerrainWater), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.B, typeof(QuestMapTerrainWater)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.B, typeof(QuestMapTerrainWater), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.C, typeof(QuestMapTerrainWater)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCharacter), QuestMapCharacter.Slot.C, typeof(QuestMapTerrainWater), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));

			// Checkpoint
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCheckpoint), null, typeof(QuestMapTerrainPlain)));
			// Checkpoints, collectibles, pickables and drop zones each pair an entry for standing
			// alone with one that lets them share cells with the main character, on both plain and
			// hill.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCheckpoint), null, typeof(QuestMapTerrainPlain), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCheckpoint), null, typeof(QuestMapTerrainHill)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCheckpoint), null, typeof(QuestMapTerrainHill), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));

			// Activable checkpoint
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapActivableCheckpoint), null, typeof(QuestMapTerrainPlain)));
			// Activable checkpoints, activators, teleports and specials have no entry with a
			// required object, so they must occupy cells free of other objects.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapActivableCheckpoint), null, typeof(QuestMapTerrainHill)));

			// Activator
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapActivator), null, typeof(QuestMapTerrainPlain)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapActivator), null, typeof(QuestMapTerrainHill)));

			// Collectible
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCollectible), null, typeof(QuestMapTerrainPlain)));
			// Collectibles follow the same alone-or-with-main-character pattern.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCollectible), null, typeof(QuestMapTerrainPlain), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCollectible), null, typeof(QuestMapTerrainHill)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapCollectible), null, typeof(QuestMapTerrainHill), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));

			// Bridge
			this.placementPermissions.Add(new QuestMapBridgePlacementPermission());

			// Pickable
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapPickable), null, typeof(QuestMapTerrainPlain)));
			// Pickables follow the same pattern.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapPickable), null, typeof(QuestMapTerrainPlain), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapPickable), null, typeof(QuestMapTerrainHill)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapPickable), null, typeof(QuestMapTerrainHill), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));

			// DropZone
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapDropZone), null, typeof(QuestMapTerrainPlain)));
			// Drop zones follow the same pattern.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapDropZone), null, typeof(QuestMapTerrainPlain), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapDropZone), null, typeof(QuestMapTerrainHill)));
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapDropZone), null, typeof(QuestMapTerrainHill), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));

			// Converyor
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapConveyor), null, typeof(QuestMapTerrainPlain)));

			// Teleport
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapTeleport), null, typeof(QuestMapTerrainPlain)));
			// Teleports may be placed on plain or hill, alone only.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapTeleport), null, typeof(QuestMapTerrainHill)));

			// Special
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapSpecial), null, typeof(QuestMapTerrainPlain)));
			// Specials may be placed on plain or hill, alone only.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapSpecial), null, typeof(QuestMapTerrainHill)));

			// Track
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapTrack), null, typeof(QuestMapTerrainPlain)));
			// Tracks have plain entries only, so no covered cell may be hill or water.
			this.placementPermissions.Add(new QuestMapObjectTerrainPermission(typeof(QuestMapTrack), null, typeof(QuestMapTerrainPlain), typeof(QuestMapCharacter), QuestMapCharacter.Slot.Main));
		}

		/// <summary>
		/// Returns the live list, so a caller that changes it alters the rules for every later
		/// check on this instance.
		/// </summary>
		public List<QuestMapObjectPlacementPermission> GetPlacementPermissions()
		{
			return this.placementPermissions;
		}

		/// <summary>
		/// Returns the live list, as above.
		/// </summary>
		public List<QuestMapObjectInstanceLimitRequirement> GetInstanceLimitRequirements()
		{
			return this.instanceLimitRequirements;
		}

		/// <summary>
		/// Checks all the instance limit requirements that are applicable to the questMap's objects
		/// and returns "true" if they are met.
		/// </summary>
		public bool CheckInstanceLimitRequirementsForWholeQuestMap(QuestMap questMap)
		{
			// Every requirement runs even when the map holds no matching object, so a map without
			// a main character fails here; the first failing requirement ends the loop.
			foreach (QuestMapObjectInstanceLimitRequirement requirement in this.instanceLimitRequirements) {
				if (!requirement.IsRequirementMet(questMap)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Checks all the instance limit requirements that are applicable to special questMapObject
		/// if they would be met if the object would be placed into the questMap (from its palette to the battlefield)
		/// and returns "true" if they are met.
		/// </summary>
		public bool CheckInstanceLimitRequirements(QuestMap questMap, QuestMapObject questMapObject, QuestMapObject ignoreExistenceOfObject = null)
		{
			foreach (QuestMapObjectInstanceLimitRequirement requirement in this.instanceLimitRequirements) {
				// The applicability guard is needed because CanBeAdded returns false for objects
				// it does not cover, which would otherwise reject every object. CanBeAdded fails
				// when the matching count, excluding this object and the ignored one, already
				// reaches the maximum. With two A teleports placed, a third is refused because 2
				// >= 2. Passing one of the two as ignoreExistenceOfObject lowers the count to 1,
				// so the check passes.
				if (requirement.IsApplicableTo(questMapObject) && !requirement.CanBeAdded(questMap, questMapObject, ignoreExistenceOfObject)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Checks the placement permissions of special questMapObject when possibly placed on position of the questMap,
		/// and returns "true" if the placement is acceptable.
		/// </summary>
		public bool CheckPlacementPermissions(QuestMap questMap, Vector2Int position, QuestMapObject questMapObject, QuestMapObject ignoreExistenceOfObject = null)
		{
			foreach (QuestMapObjectPlacementPermission permission in this.placementPermissions) {
				// The first applicable permission that grants placement ends the loop. If none
				// grants it, including when no permission covers the object's class at all,
				// placement is refused.
				if (permission.IsApplicableTo(questMapObject) && permission.IsGranted(questMap, position, questMapObject, ignoreExistenceOfObject)) {
					return true;
				}
			}

			return false;
		}
	}
}
