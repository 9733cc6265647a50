/*
 * Grid direction helpers for the four compass directions: quarter and half turns, angles, a
 * parallel test, and conversion to and from unit Vector2Int steps. Each method treats any value
 * other than North, East or South as West.
 */
using UnityEngine;

namespace QuestModel {
    public static class Utilities {
        /// <summary>
        /// Turns clockwise: North → East → South → West → North.
        /// </summary>
        public static Utils.Direction RotateRight(Utils.Direction direction)
        {
            if (direction == Utils.Direction.North) return Utils.Direction.East;
            if (direction == Utils.Direction.East)  return Utils.Direction.South;
            if (direction == Utils.Direction.South) return Utils.Direction.West;
            return Utils.Direction.North; // West
        }

        /// <summary>
        /// Turns counterclockwise, the inverse of RotateRight.
        /// </summary>
        public static Utils.Direction RotateLeft(Utils.Direction direction)
        {
            if (direction == Utils.Direction.North) return Utils.Direction.West;
            if (direction == Utils.Direction.East)  return Utils.Direction.North;
            if (direction == Utils.Direction.South) return Utils.Direction.East;
            return Utils.Direction.South; // West
        }

        public static Utils.Direction Rotate180(Utils.Direction direction)
        {
            if (direction == Utils.Direction.North) return Utils.Direction.South;
            if (direction == Utils.Direction.East)  return Utils.Direction.West;
            if (direction == Utils.Direction.South) return Utils.Direction.North;
            return Utils.Direction.East; // West
        }

        /// <summary>
        /// Degrees measured counterclockwise from East, as on a standard math plane.
        /// </summary>
        public static int GetAngle(Utils.Direction direction)
        {
            if (direction == Utils.Direction.North) return 90;
            if (direction == Utils.Direction.East)  return 0;
            if (direction == Utils.Direction.South) return 270;
            return 180; // West
        }

        /// <summary>
        /// Parallel means equal or opposite. North (90) and South (270) differ by 180, giving true;
        /// North and East differ by 90, giving false.
        /// </summary>
        public static bool AreParallel(Utils.Direction direction1, Utils.Direction direction2)
        {
            int angle1 = GetAngle(direction1);
            int angle2 = GetAngle(direction2);
            if (angle1 == angle2) return true;
            if (Mathf.Abs(angle1 - angle2) == 180) return true;
            return false;
        }

        public static Utils.Direction Vec2Dir(Vector2Int vector) {
            // Only axis-aligned vectors are accepted and their length is ignored: (0, 3) gives
            // North, and the zero vector falls through to West.
            if (vector.x != 0 && vector.y != 0) throw new System.Exception("Vector has to be horizontal or vertical");
            else if (vector.y > 0) return Utils.Direction.North;
            else if (vector.y < 0) return Utils.Direction.South;
            else if (vector.x > 0) return Utils.Direction.East;
            else return Utils.Direction.West;
        }

        /// <summary>
        /// North maps to (0, 1), matching Vec2Dir.
        /// </summary>
        public static Vector2Int Dir2Vec(Utils.Direction direction) {
            if (direction == Utils.Direction.North) return Vector2Int.up;
            if (direction == Utils.Direction.South) return Vector2Int.down;
            if (direction == Utils.Direction.East)  return Vector2Int.right;
            else return Vector2Int.left;
        }
    }
}
