// A stand-in for the Unity engine: sprites, sprite renderers and sound. Nothing is drawn or heard:
// a sprite keeps only its size and a sound is written to the console. Only what the game, the
// example and the tests call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A blank texture: the stand-in keeps no pixels.
    /// </summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        Sprite()
        {
        }

        /// <summary>
        /// A sprite of the rect's size, at 100 pixels per unit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(rect.width / 100, rect.height / 100, 0)) };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// The sprite's size times the transform's scale.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite.bounds.size;
                Vector3 scale = transform.localScale;
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class AudioClip : Object
    {
        AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>
    /// The speaker is a device: playing a clip writes its name to the console.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("AudioSource.PlayOneShot: " + clip.name);
        }
    }
}
