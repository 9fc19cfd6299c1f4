using UnityEngine;

/// <summary>
/// Plays the menu music.
/// </summary>
public class SoundManager : MonoBehaviour
{
    void Awake()
    {
        ComponentFactory.Register(this);
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = Resource.LoadResource("Sound/bg") as AudioClip;
        source.loop = true;
    }

    /// <summary>
    /// Full volume on the menus, low during a race.
    /// </summary>
    public void PlayBGSound(bool full)
    {
        audio.volume = full ? 1f : 0.3f;
        if (!audio.isPlaying)
        {
            audio.Play();
        }
    }
}
