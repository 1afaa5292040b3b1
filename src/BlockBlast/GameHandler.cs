using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// Scene-wide settings of the board that the goals and effects read.
    /// </summary>
    public class GameHandler : MonoBehaviour
    {
        public enum LevelObjective { CollectColor, BringDown, CollectJelly, CollectIce, CollectBox }

        public static GameHandler instance;

        /// <summary>
        /// At 0 the effects skip their animation.
        /// </summary>
        public float MoveDownSpeed;

        /// <summary>
        /// How many ball colours are in play.
        /// </summary>
        public int MaxColor;

        private void Awake()
        {
            instance = this;
        }
    }
}
