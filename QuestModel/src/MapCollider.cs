/*
 * At Start, replaces the object's BoxCollider2D with four long bars that enclose its child tiles,
 * placed from the largest child x and y.
 */
using UnityEngine;

public class MapCollider : MonoBehaviour
{
    void Start()
    {
        float maxX = -1;
        float maxY = -1;
        foreach (Transform tileTransform in gameObject.transform)
        {
            if (tileTransform.transform.position.x > maxX)
            {
                maxX = tileTransform.transform.position.x;
            }

            if (tileTransform.transform.position.y > maxY)
            {
                maxY = tileTransform.transform.position.y;
            }
        }

        BoxCollider2D squareCollider = gameObject.GetComponent<BoxCollider2D>();
        Destroy(squareCollider);

        BoxCollider2D bottomBarrier = gameObject.AddComponent<BoxCollider2D>();
        BoxCollider2D leftBarrier = gameObject.AddComponent<BoxCollider2D>();
        BoxCollider2D topBarrier = gameObject.AddComponent<BoxCollider2D>();
        BoxCollider2D rightBarrier = gameObject.AddComponent<BoxCollider2D>();

        bottomBarrier.offset = new Vector2(-1, -1);
        bottomBarrier.size = new Vector2(100, 1);

        leftBarrier.offset = new Vector2(-1, -1);
        leftBarrier.size = new Vector2(1, 100);

        // Offsets are bar centres. With tiles up to (7,5), the top bar sits at y 6 and the right
        // bar at x 8, each 100 units long, while the bottom and left bars sit at -1.
        topBarrier.offset = new Vector2(-1, maxY + 1);
        topBarrier.size = new Vector2(100, 1);

        rightBarrier.offset = new Vector2(maxX + 1, -1);
        rightBarrier.size = new Vector2(1, 100);
    }
}
