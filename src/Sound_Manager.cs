/*
 * Holds the four audio sources and the global sound toggle, reached through _instance, which Awake
 * sets.
 */
using UnityEngine;

public class Sound_Manager : MonoBehaviour
{
    public static Sound_Manager _instance;

    public AudioSource Sound_Button;
    public AudioSource Sound_Menu;
    public AudioSource Sound_Levelcomplete;
    public AudioSource Sound_LeveFail;

    void Awake()
    {
        _instance = this;
    }

    public void Stop_AllSounds()
    {
        Sound_Button.Stop();
        Sound_Menu.Stop();
        Sound_Levelcomplete.Stop();
        Sound_LeveFail.Stop();
    }

    public void ChangeSoundState()
    {
        // Any value other than 1 becomes 1. The listener volume then follows, so 0 mutes
        // everything.
        StaticVariables.iSoundStatus = StaticVariables.iSoundStatus == 1 ? 0 : 1;
        AudioListener.volume = StaticVariables.iSoundStatus;
    }
}
