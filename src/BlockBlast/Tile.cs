using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// One cell of the board.
    /// </summary>
    public class Tile : MonoBehaviour
    {
        public int X;
        public int Y;

        public int GetX()
        {
            return X;
        }

        public int GetY()
        {
            return Y;
        }
    }
}
