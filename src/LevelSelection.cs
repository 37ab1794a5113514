/*
 * Drives the level picker. It shows levels three at a time, with the last page holding only level
 * 9, and lets the player highlight an unlocked level and load it. Start reads the furthest level
 * reached in the current mode, opens the page holding it and highlights it. index equals the first
 * level on the page plus 3 (12 on the level-9 page), and LevelSelect and both paging methods
 * derive level numbers from it. check records whether a box on the current page is highlighted,
 * which Select requires.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class LevelSelection : MonoBehaviour {

    public GameObject[] levels;
    public Sprite[] level_text;
    public Sprite[] pressed_level;
    public Sprite[] unpressed_level;
    public GameObject lock_dialogue;
    public GameObject[] level_move_btn;
    public Image mode;
    public Sprite[] mode_option;

    public AudioSource[] audio_source;
    public AudioClip button_clip;

    int index;//for selecting difference levels
    int current_level;//for storing current selection level
    int level_range;//for storing user final point
    int location;
    bool check;//check user click btn or not
    bool is_first_time;

    void Start()
    {
        if (DataStorage.AdsCriteria() == 1)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }

        mode.sprite = mode_option[DataStorage.current_mode];
        if (DataStorage.current_mode == 0)
        {
            level_range = DataStorage.UnderWaterLevel();
        }

        else if (DataStorage.current_mode == 1)
        {
            level_range = DataStorage.WhirlPoolLevel();
        }
        // For example, progress 5 sets index 3, and Nextlevels then shows levels 3 to 5 and moves
        // index to 6. Progress of 9 or more opens the level-9 page.
        if (level_range < 3)
        {
            Nextlevels();
        }
        else if (level_range < 6)
        {

            index = 3;
            Nextlevels();

        }
        else if (level_range < 9)
        {
            index = 6;
            Nextlevels();
        }
        else
        {
            index = 9;
            Nextlevels();

        }
        // Picks the box holding the progress level: remainder 2 is the highest box on the page, 1
        // the middle and 0 the lowest. Level 9 matches the middle test before it reaches the
        // remainder-0 test.
        if (level_range % 3 == 2)
        {
            LevelSelect(0);
        }
        else if (level_range % 3 == 1 || level_range == 9)
        {
            LevelSelect(1);
        }
        else if (level_range % 3 == 0)
        {
            LevelSelect(2);
        }
        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
    }

    /// <summary>
    /// value counts from the page's highest level, so temp = index - value - 1; with index 6, value
    /// 0 gives level 5. On the level-9 page index is 12, and the middle box gives 10, which is
    /// clamped to 9. A locked level opens the lock dialogue and keeps the current highlight.
    /// </summary>
    public void LevelSelect(int value)
    {
        audio_source[1].PlayOneShot(button_clip);
        int temp = index - value - 1;

        if (temp == 10)
        {
            temp = 9;
        }
        if (level_range >= temp)
        {
            if (check)
            {
                levels[location].GetComponent<Image>().sprite = unpressed_level[current_level];
            }
            current_level = temp;
            // Turns value into a box index, because levels[0] holds the page's lowest level.
            if (value == 0)
            {
                value = 2;
            }
            else if (value == 2)
            {
                value = 0;
            }
            location = value;
            levels[value].GetComponent<Image>().sprite = pressed_level[current_level];

            check = true;
        }
        else
        {
            lock_dialogue.SetActive(true);
        }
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
            // Does nothing unless a level is highlighted on the current page. The chosen number
            // reaches the game scene through DataStorage.current_level.
            if (check)
            {
                DataStorage.current_level = current_level;
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
        else if (name == "Ok")
        {
            lock_dialogue.SetActive(false);
        }
    }


    /// <summary>
    /// Paging clears check, since the highlighted box now shows another level. Below index 9, the
    /// boxes get the three levels starting at the old index. At 9, only the middle box stays,
    /// showing level 9, and level_move_btn[0] is hidden. level_move_btn[1] is shown whenever index
    /// passes 3.
    /// </summary>
    public void Nextlevels()
    {
        audio_source[1].PlayOneShot(button_clip);
        check = false;
        if (index < 9)
        {
            int temp = index;
            index = index + 3;
            for (int box = 0; box < 3; box++)
            {
                levels[box].SetActive(true);
                levels[box].GetComponent<Image>().sprite = unpressed_level[temp];
                levels[box].transform.GetChild(0).GetComponent<Image>().sprite = level_text[temp];
                LockCheck(temp, box);
                temp += 1;
            }
        }
        else
        {

            index = index + 3;
            levels[0].SetActive(false);
            levels[2].SetActive(false);
            levels[1].GetComponent<Image>().sprite = unpressed_level[9];
            levels[1].transform.GetChild(0).GetComponent<Image>().sprite = level_text[9];
            LockCheck(9, 1);
            level_move_btn[0].SetActive(false);

        }
        if (index > 3)
        {
            level_move_btn[1].SetActive(true);
        }
        else
        {
            level_move_btn[1].SetActive(false);
        }

    }


    /// <summary>
    /// Steps index back by 3 and fills the boxes right to left with the three levels below it; from
    /// index 9 it shows 5, 4 and 3. Reactivating every box restores the two hidden on the level-9
    /// page.
    /// </summary>
    public void Prevlevels()
    {
        audio_source[1].PlayOneShot(button_clip);
        check = false;
        if (index != 0)
        {
            index = index - 3;
            int temp = index;
            for (int box = 2; box >= 0; box--)
            {
                temp -= 1;
                levels[box].SetActive(true);
                levels[box].GetComponent<Image>().sprite = unpressed_level[temp];
                levels[box].transform.GetChild(0).GetComponent<Image>().sprite = level_text[temp];
                LockCheck(temp, box);
            }

            if (index < 4)
            {
                level_move_btn[1].SetActive(false);
            }
            level_move_btn[0].SetActive(true);

        }
    }

    /// <summary>
    /// Child 1 of a box is shown for levels beyond the stored progress and hidden otherwise.
    /// </summary>
    void LockCheck(int level, int box)
    {
        if (level_range >= level)
        {

            levels[box].transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {

            levels[box].transform.GetChild(1).gameObject.SetActive(true);
        }
    }

}
