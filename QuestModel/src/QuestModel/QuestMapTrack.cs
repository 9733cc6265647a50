/*
 * Models a track that extends from its position in one of four directions, with its width set by
 * the track count and its depth by the length. The constructor enforces 1..MAX_TRACKS tracks and a
 * length of at least MIN_LENGTH. Resizing goes through CanChangeTrackCount or CanChangeLength,
 * which build a throwaway track with the new size and ask the owning map whether it fits while
 * ignoring this track. Only after that check passes do the setters store the value and raise
 * onSizeChanged.
 */
using UnityEngine;

namespace QuestModel
{
	public class QuestMapTrack : QuestMapObject, DestinationableQuestMapObject
	{
		public enum Slot
		{
			A
		}

		protected int trackCount;
		protected int length;
		protected Utils.Direction direction;

		public const int MIN_LENGTH = 2;
		public const int MAX_TRACKS = 3;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public QuestMapTrack(QuestMapTrack.Slot slot, Utils.Direction direction, int trackCount, int length)
		{
			if (trackCount < 1 || trackCount > QuestMapTrack.MAX_TRACKS) {
				throw new System.Exception("Number of tracks has to be between 1 and " + QuestMapTrack.MAX_TRACKS);
			}

			if (length < QuestMapTrack.MIN_LENGTH) {
				throw new System.Exception("Length of track has to be at least " + QuestMapTrack.MIN_LENGTH);
			}

			this.slot = slot;
			this.direction = direction;
			this.trackCount = trackCount;
			this.length = length;
		}

		public bool IsFinalDestination()
		{
			return true;
		}

		public Utils.Direction GetDirection()
		{
			return this.direction;
		}

		public int GetTrackCount()
		{
			return this.trackCount;
		}

		public int GetLength()
		{
			return this.length;
		}

		public bool CanChangeTrackCount(int newTrackCount)
		{
			if (this.questMap == null) {
				return false;
			}

			if (newTrackCount < 1 || newTrackCount > QuestMapTrack.MAX_TRACKS) {
				return false;
			}

			// A new instance is needed because the boundaries are computed from the fields.
			// Passing this as the ignored object stops the track from colliding with its own
			// current cells.
			QuestMapTrack testQuestMapObject = new QuestMapTrack((QuestMapTrack.Slot)this.slot, this.direction, newTrackCount, this.length);
			return this.questMap.CanBePlacedAt(this.GetPosition(), testQuestMapObject, this);
		}

		public void SetTrackCount(int newTrackCount)
		{
			// An unchanged value returns before the check, so it does not throw even when the
			// track is on no map.
			if (newTrackCount == this.trackCount) {
				return;
			}

			if (!this.CanChangeTrackCount(newTrackCount)) {
				throw new System.Exception("Cannot change number of tracks");
			}

			this.trackCount = newTrackCount;
			this.onSizeChanged.Invoke();
		}

		public bool CanChangeLength(int newLength)
		{
			if (this.questMap == null) {
				return false;
			}

			if (newLength < QuestMapTrack.MIN_LENGTH) {
				return false;
			}

			QuestMapTrack testQuestMapObject = new QuestMapTrack((QuestMapTrack.Slot)this.slot, this.direction, this.trackCount, newLength);
			return this.questMap.CanBePlacedAt(this.GetPosition(), testQuestMapObject, this);
		}

		public void SetLength(int newLength)
		{
			if (newLength == this.length) {
				return;
			}

			if (!this.CanChangeLength(newLength)) {
				throw new System.Exception("Cannot change length of track");
			}

			this.length = newLength;
			this.onSizeChanged.Invoke();
		}

		/// <summary>
		/// A negative size grows toward lower coordinates, and the correction of 1 keeps the anchor
		/// cell inside the rect. Example: a South track at (5,5) with 2 tracks and length 3 gets
		/// size (-2,-3) and start (6,6). That normalises to x 4..5 and y 3..5, which contains
		/// (5,5). Any other direction value leaves a 1x1 rect.
		/// </summary>
		public override RectInt GetBoundaries()
		{
			Vector2Int unconvertedSize = Vector2Int.one;
			Vector2Int negativePositionCorrection = new Vector2Int();

			if (this.GetDirection() == Utils.Direction.North) {
				unconvertedSize = new Vector2Int(this.trackCount, this.length);
			}

			if (this.GetDirection() == Utils.Direction.South) {
				unconvertedSize = new Vector2Int(-this.trackCount, -this.length);
			}

			if (this.GetDirection() == Utils.Direction.East) {
				unconvertedSize = new Vector2Int(this.length, -this.trackCount);
			}

			if (this.GetDirection() == Utils.Direction.West) {
				unconvertedSize = new Vector2Int(-this.length, this.trackCount);
			}

			if (unconvertedSize.x < 0) {
				negativePositionCorrection.x = 1;
			}

			if (unconvertedSize.y < 0) {
				negativePositionCorrection.y = 1;
			}

			RectInt unconvertedRect = new RectInt(this.GetPosition() + negativePositionCorrection, unconvertedSize);

			// RectInt xMin/xMax and yMin/yMax take the lower and upper of both edges, so
			// rebuilding from them gives a positive width and height.
			return new RectInt(unconvertedRect.xMin, unconvertedRect.yMin, unconvertedRect.xMax - unconvertedRect.xMin, unconvertedRect.yMax - unconvertedRect.yMin);
		}
	}
}
