// A stand-in for the Unity engine's UI: a Text keeps its string and an Image its sprite; nothing is
// drawn. Only what the game, the example and the tests call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }
}
