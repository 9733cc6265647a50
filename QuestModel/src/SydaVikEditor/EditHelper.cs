/*
 * Converts the mouse position into world points, then into grid cells, using
 * DOJOManager.instance.CurrentGridSize as the grid. Cell (0,0) lies half a grid from the world
 * origin. It also finds an object's farthest cell, opposite and dominant-axis directions, and
 * canvas-local positions for world points.
 */
using UnityEngine;
using QuestModel;
using static Utils;

namespace SydaVikEditor {
    public class EditHelper
    {

        public static Vector3 GetCameraPosition() {
            Vector3 mousePosition = Input.mousePosition;
            // ScreenToWorldPoint reads z as the distance in front of the camera. With a
            // perspective camera, z = 0 would give the camera position for every mouse point.
            // Camera.main must exist.
            mousePosition.z = 10f;

            var worldPoint = Camera.main.ScreenToWorldPoint(mousePosition);
            return worldPoint;
        }

        public static Vector2Int GetGridCoordinates(Vector2 clickedPosition) {
            
            // Casting to int truncates toward zero, so adding half a unit away from zero rounds to
            // the nearest cell: 2.6 gives 3, -2.6 gives -3, and -0.4 gives 0.
            Vector2Int coordinates = new Vector2Int(
                (int)(clickedPosition.x + 0.5f * Mathf.Sign(clickedPosition.x)),
                (int)(clickedPosition.y + 0.5f * Mathf.Sign(clickedPosition.y)));

            // Integer halves shift the world origin to the grid centre: on an 8x6 grid, world
            // (0,0) becomes cell (4,3). An odd width of 9 shifts by 4.
            coordinates = coordinates + new Vector2Int(
               DOJOManager.instance.CurrentGridSize.x / 2, 
               DOJOManager.instance.CurrentGridSize.y / 2);
            
            return coordinates;
        }

        public static Vector2 GetGridPositionFloat()
        {

            var cameraPositionFloat = EditHelper.GetCameraPosition();

            Vector2Int gridSize = DOJOManager.instance.CurrentGridSize;
            // The Vector3 sum converts implicitly to Vector2, so the 1000 on z is dropped. The x,y
            // result is shifted but not rounded: world (0.3,0.2) on an 8x6 grid gives (4.3,3.2).
            return cameraPositionFloat + new Vector3(gridSize.x / 2, gridSize.y / 2, 1000);

        }

        public static Vector3 GetGridPositionFloat3()
        {

            var cameraPositionFloat = GetCameraPosition();

            Vector2Int gridSize = DOJOManager.instance.CurrentGridSize;
            // Same shift as above, but the returned Vector3 keeps the z offset of 1000.
            return cameraPositionFloat + new Vector3(gridSize.x / 2, gridSize.y / 2, 1000);

        }
        public static Vector2Int GetGridPosition()
        {
            var cameraPositionFloat = EditHelper.GetCameraPosition();

            // Not clamped, so the cell can be negative or beyond the grid when the mouse is off
            // the grid.
            return GetGridCoordinates(cameraPositionFloat);
        }

        public static Vector2Int GetClampGridPosition()
        {

            var cameraPositionFloat = EditHelper.GetCameraPosition();
            
            Vector2Int cameraPosition = GetGridCoordinates(cameraPositionFloat);

            // Keeps the cell inside the grid: on a 10x8 grid, x = -2 becomes 0 and y = 9 becomes
            // 7.
            return new Vector2Int(
                Mathf.Clamp(cameraPosition.x, 0, DOJOManager.instance.CurrentGridSize.x - 1),
                Mathf.Clamp(cameraPosition.y, 0, DOJOManager.instance.CurrentGridSize.y - 1));

        }

        public static Vector2Int GetObjectEndCorner(QuestMapObject questMapObject)
        {
            // The bounds come from GetBoundariesRelativeTo the object's own position. The loop
            // looks for the covered cell farthest from that position.
            var absoluteBoundaries = questMapObject.GetBoundariesRelativeTo(questMapObject.position);
            var corner = questMapObject.position;
            var endCorner = questMapObject.position;

            foreach (Vector2Int coord in absoluteBoundaries.allPositionsWithin)
            {
                // The constant z of 1 makes this a flat 2D distance. With a strict greater-than,
                // the first farthest cell in iteration order wins a tie, and an empty bounds
                // returns position itself.
                if (Vector3.Distance(new Vector3(coord.x, coord.y, 1), new Vector3(corner.x, corner.y, 1)) 
                    > Vector3.Distance(new Vector3(corner.x, corner.y, 1), new Vector3(endCorner.x, endCorner.y, 1)))
                {
                    endCorner = coord;
                }
            }
            return endCorner;
        }

        public static Direction GetOpositeDirection(Direction startDirection)
        {
            switch (startDirection)
            {
                case (Direction.East):
                    return Direction.West;
                case (Direction.West):
                    return Direction.East;
                case (Direction.North):
                    return Direction.South;
                case (Direction.South):
                    return Direction.North;
                // Any value other than the four compass directions is returned unchanged.
                default:
                    return startDirection;
            }
        }
        public static Direction GetBigObjectDirection(Vector2Int start, Vector2Int end, Direction startDirection)
        {
            var delta = end - start;
            Direction direction = startDirection;

            // The larger axis of the offset picks the direction, with positive y as North: start
            // (2,2) to end (5,3) gives delta (3,1), which is East. Equal magnitudes, including
            // start equal to end, keep startDirection.
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
            {
                if(delta.x > 0)
                {
                    direction = Direction.East;
                }
                else
                {
                    direction = Direction.West;
                }
            } else if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y))
            {
                if(delta.y > 0)
                {
                    direction = Direction.North;
                } else
                {
                    direction = Direction.South;
                }
            }
            else
            {
                direction = startDirection;
            }
            return direction;
        }

        public static Vector2 WorldToCanvas(Canvas canvas, Vector3 world_position, Camera camera = null)
        {
            if (camera == null)
                camera = Camera.main;

            // Viewport coordinates run from 0 to 1. Scaling by the canvas size and subtracting
            // half of it gives a position measured from the canvas centre: viewport (0.75,0.5) on
            // an 800x600 sizeDelta gives (200,0).
            Vector3 viewportPosition = camera.WorldToViewportPoint(world_position);
            RectTransform canvas_rect = canvas.GetComponent<RectTransform>();

            Vector2 world_object_screen_position = new Vector2(
            (viewportPosition.x * canvas_rect.sizeDelta.x) - (canvas_rect.sizeDelta.x * 0.5f),
            (viewportPosition.y * canvas_rect.sizeDelta.y) - (canvas_rect.sizeDelta.y * 0.5f));

            return world_object_screen_position;
        }
    }
}
