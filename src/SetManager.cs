using PreviewLabs;
using UnityEngine;

/// <summary>
/// The sound setting, saved in PlayerPrefs and applied to the AudioListener.
/// </summary>
public class SetManager
{
    public const string STR_SOUND = "Sound";
    public bool sound;

    public SetManager()
    {
        sound = PlayerPrefs.GetBool(STR_SOUND, true);
        ApplySound();
    }

    public void SetSound()
    {
        sound = !sound;
        PlayerPrefs.SetBool(STR_SOUND, sound);
        PlayerPrefs.Flush();
        ApplySound();
    }

    private void ApplySound()
    {
        AudioListener.volume = sound ? 1 : 0;
    }
}
