/*
 * Returns the tile nearest a point. It scans the Tile components on active objects. Ties keep the
 * tile found first, because the comparison is strict. If no tile is active, it returns null.
 */
using UnityEngine;

namespace BlockBlast
{
    public class TouchListener : MonoBehaviour
    {
        /// <summary>
        /// The board's tile nearest to a world position.
        /// </summary>
        public static Tile GetTileFromTouch(Vector3 position)
        {
            Tile nearest = null;
            foreach (Tile tile in FindObjectsOfType<Tile>())
            {
                if (nearest == null || Vector3.Distance(tile.transform.position, position) < Vector3.Distance(nearest.transform.position, position))
                {
                    nearest = tile;
                }
            }

            return nearest;
        }
    }
}
