/*
 * Lets the player choose between two modes and stores the choice in DataStorage.current_mode.
 * Start selects mode 0 by default, and Select only loads the next scene because the choice is
 * already stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class ModeSelection : MonoBehaviour {

    public Image underwater;
    public Sprite[] underwater_images;
    public Image whirlpool;
    public Sprite[] whirlpool_images;

    public AudioSource[] audio_source;
    public AudioClip button_clip;

    bool check;

    void Start()
    {
        if (DataStorage.AdsCriteria() == 1)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }

        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
        ModeSelect(0);
    }

    public void ModeSelect(int value)
    {
        // check is false only for the call from Start, so the default selection plays no click
        // sound.
        if (check)
        {
            audio_source[1].PlayOneShot(button_clip);
        }
        // Sprite 1 of each pair marks the chosen mode. Values other than 0 and 1 leave the sprites
        // unchanged but are still stored.
        if (value == 0)
        {
            underwater.sprite = underwater_images[1];
            whirlpool.sprite = whirlpool_images[0];
        }
        else if (value == 1)
        {
            underwater.sprite = underwater_images[0];
            whirlpool.sprite = whirlpool_images[1];
        }
        check = true;
        DataStorage.current_mode = value;
      
    }

    public void ControlsHandling(string name)
    {
        audio_source[1].PlayOneShot(button_clip);

        if (name == "Back")
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        else if (name == "Select")
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }
}
