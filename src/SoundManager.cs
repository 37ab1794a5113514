using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Slot 0 plays music, 1 sound effects and 2 vehicle sounds at a third of the effects volume.
/// </summary>
public class SoundManager : MonoBehaviour {

    /// <summary>
    /// This script handle music and sound effects every phases
    /// Music set on one audio source
    /// Sound set on one audio source
    /// Vehicle associated sound set on one audio source
    /// </summary>

    /// <summary>
    /// variable declaration
    /// </summary>

    public AudioSource[] audio_source;
    public AudioClip[] clips;//load clip array
    public Slider music_slider;//music slider
    public Slider sound_slider;//sound slider

    /// <summary>
    /// Initialization establish
    /// </summary>

    void Start()
    {
        music_slider.value = DataStorage.MusicVolume();
        sound_slider.value = DataStorage.SoundVolume();
        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
        // Vehicle sounds are kept at a third of the effect volume so engine noise doesn't drown
        // out alerts.
        audio_source[2].volume = DataStorage.SoundVolume() / 3;
    }


    /// <summary>
    /// sound for every button press
    /// </summary>
    public void ButtonPress()
    {
        audio_source[1].PlayOneShot(clips[0]);
    }

    /// <summary>
    /// sound for every healthpickup a tile
    /// </summary>
    public void HealthPickup()
    {
        audio_source[1].PlayOneShot(clips[1]);
    }

    /// <summary>
    /// sound call out when player/bot died
    /// </summary>
    public void LevelFail()
    {
        audio_source[1].PlayOneShot(clips[2]);
    }

    /// <summary>
    /// play sound when level completed
    /// </summary>
    public void LevelComplete()
    {
        audio_source[1].PlayOneShot(clips[3]);
    }
    /// <summary>
    /// play collision sound when collide 
    /// </summary>
    public void Collision()
    {
        audio_source[1].PlayOneShot(clips[4]);
    }

    /// <summary>
    /// play alert sound when player health runs low
    /// </summary>
    public void AlertSound()
    {
        audio_source[1].PlayOneShot(clips[5]);
    }

    /// <summary>
    /// handling music volume on of for settings [from main menu and selection play level page]
    /// </summary>
    public void MusicVolume()
    {
        DataStorage.MusicVolume(music_slider.value);
        audio_source[0].volume = DataStorage.MusicVolume();
    }

    /// <summary>
    /// handling sound volume on of for settings [from main menu and selection play level page]
    /// </summary>
    public void Soundvolume()
    {
        DataStorage.SoundVolume(sound_slider.value);
        audio_source[1].volume = DataStorage.SoundVolume();
        audio_source[2].volume = DataStorage.SoundVolume() / 3;
    }


    /// <summary>
    /// for passing coroutine only -- handling music and vehicle associated sound on of or off
    /// </summary>
    /// <param name="value"></param>
    public void MusicHandling(bool value)
    {
        if (value == true)
        {
            audio_source[0].volume = DataStorage.MusicVolume();
        }
        else
        {
            // Volume goes to zero instead of stopping, so the track carries on from the same point
            // when turned back up.
            audio_source[0].volume = 0;
        }
    }
    /// <summary>
    /// handling vehicle associated sound on or off
    /// </summary>
    /// <param name="value"></param>
    public void SoundHandling(bool value) //controls car associated sound up and down
    {
        if (value == true)
        {
            audio_source[2].volume = DataStorage.SoundVolume() / 3;
        }
        else
        {
            audio_source[2].volume = 0;
        }
    }

}
