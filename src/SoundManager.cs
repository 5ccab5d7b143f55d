using UnityEngine;

/// <summary>
/// Plays the game's short sounds by clip name. It sits beside StartGame, so it lives through every scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip[] clips;
    private AudioSource audioSource;

    private void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayAudio(string name)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                audioSource.clip = clip;
                audioSource.Play();
            }
        }
    }
}
