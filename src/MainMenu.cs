/*
 * Runs the main menu. It sets up the banner and the start interstitial, creates the DataStorage
 * object from a prefab when none exists, syncs the volume sliders and steering buttons with saved
 * values, and routes named button presses. Audio source 0 carries music and source 1 button
 * sounds, each set from its own stored volume.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject data_storage;
    public GameObject[] dialogues;
    public GameObject[] setting_btns;
    public Sprite[] setting_btn_unpressed;
    public Sprite[] setting_btn_pressed;

    public AudioSource[] audio_source;
    public AudioClip button_clip;

    public GameObject remove_ad_btn;

    public Slider music_slider;
    public Slider sound_slider;

    /// <summary>
    /// The interstitial is requested here, before AdShow(0) in Start tries to show it.
    /// </summary>
    void Awake()
    {
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.Bottom);
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
    }
	void Start () {

        AdShow(0);
        // The banner is hidden only when DataStorage.AdsCriteria() returns 0 and shown for any
        // other value.
        if (DataStorage.AdsCriteria() == 0)
        {
            MoPubAds.hideBanner(MoPubAds._bannerAdUnitId);
        }
        else
        {
            MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
        }
        // The prefab is instantiated only when DataStorage.instance is null.
        if (DataStorage.instance == null)
        {
            Debug.Log("instantiate ");
            Instantiate(data_storage);
        }
        music_slider.value = DataStorage.MusicVolume();//set music slider value
        sound_slider.value = DataStorage.SoundVolume();//set sound slider value

        //set sound and music value
        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
        ControlsSwitching(DataStorage.SteeringSelection());
	}


    void Update()
    {
        // Checked every frame, so the remove-ads button disappears once the RemoveAds key reads 1.
        // PlayerPrefs.GetInt returns 0 for a missing key.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            remove_ad_btn.SetActive(false);
        }
    }
    public void ControlsHandling(string name)
    {
        audio_source[1].PlayOneShot(button_clip);
        if (name == "Play")
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (name == "MoreApp")
        {
            AGameUtils.moreAppsLink();
        }
        else if (name == "Rate")
        {
            AGameUtils.rateUsLink();
        }
        else if (name == "Setting")
        {
            dialogues[0].SetActive(true);
        }
        else if (name == "Exit")
        {
            dialogues[1].SetActive(true);
            // Passes location 1, which shows the interstitial whatever AdsCriteria returns.
            AdShow(1);

        }
        else if (name == "0" || name == "1" || name == "2")
        {
            DataStorage.SteeringSelection(int.Parse(name));
            ControlsSwitching(int.Parse(name));
        }
        else if (name == "Quit")
        {
            Application.Quit();
        }
        else if (name == "Game1") //Link for game 1
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1");
        }
        else if (name == "Game2") //Link for game 2
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2");
        }
        else if (name == "Game3") //Link for game 3
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
        }
        else if (name == "Cancel")
        {
            DeactivePanel();
        }
    }

    /// <summary>
    /// Slider callbacks store the new value, then read it back from DataStorage to set the source's
    /// volume.
    /// </summary>
    public void MusicVolume()
    {
        DataStorage.MusicVolume(music_slider.value);
        audio_source[0].volume = DataStorage.MusicVolume();
    }
    public void Soundvolume()
    {
        DataStorage.SoundVolume(sound_slider.value);
        audio_source[1].volume = DataStorage.SoundVolume();
    }

    void DeactivePanel() //deactive panel for sound settings and exit
    {
        for (int temp = 0; temp < dialogues.Length; temp++)
        {
            dialogues[temp].SetActive(false);
        }
    }

    /// <summary>
    /// Only the button at the given steering index gets the pressed sprite; the arrays need at
    /// least three entries.
    /// </summary>
    void ControlsSwitching(int value)
    {
        for (int x = 0; x < 3; x++)
        {
            if (x == value)
            {
                setting_btns[x].GetComponent<Image>().sprite = setting_btn_pressed[x];
            }
            else
            {
                setting_btns[x].GetComponent<Image>().sprite = setting_btn_unpressed[x];
            }
        }
    }
    void AdShow(int location)
    {

        if (DataStorage.AdsCriteria() == 1 || location==1)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }

    }
}
