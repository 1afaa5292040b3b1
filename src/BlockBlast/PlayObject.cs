using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// One piece on the board.
    /// </summary>
    public class PlayObject : MonoBehaviour
    {
        public enum PlayObjectType { Normal, MissionKey, UnmatchableDestroyFall, TileCollectable, UnmatchableDestroyStay }

        /// <summary>
        /// 0 is none, 1 to 6 are ball colours and 7 to 9 key colours; callers cast these from ints.
        /// </summary>
        public enum PlayObjectColor { None, Red, Green, Blue, Yellow, Purple, Orange, KeyRed, KeyGreen, KeyBlue }

        public PlayObjectType MainType;
        public PlayObjectColor SubType;

        public static Sprite GetSpriteByMainType(PlayObjectType mainType, PlayObjectColor subType)
        {
            switch (mainType)
            {
                case PlayObjectType.UnmatchableDestroyFall:
                    return ReferanceHandler.instance.BallBlock;
                case PlayObjectType.UnmatchableDestroyStay:
                    return ReferanceHandler.instance.BallIce;
                case PlayObjectType.TileCollectable:
                    return ReferanceHandler.instance.BallCream;
                default:
                    return ReferanceHandler.instance.Balls[(int)subType];
            }
        }
    }
}
