using UnityEngine;

public class Audio : MonoBehaviour {
    public static Audio instance;

    public AudioSource Source;
    public AudioClip[] Clips;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Plays the clip of that name; a name with no clip plays nothing.
    /// </summary>
    public void playSound(string name)
    {
        for (int i = 0; i < Clips.Length; i++)
        {
            if (Clips[i].name == name)
            {
                Source.PlayOneShot(Clips[i]);
                return;
            }
        }
    }
}
