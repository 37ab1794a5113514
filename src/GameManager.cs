/*
 * Runs the flow of a gameplay round. It applies the saved steering scheme to the on-screen
 * controls, routes every UI button by its name string through ControlsHandling, and opens the
 * pause, video, repair, fail and finish dialogues, which are children of dialogues chosen by
 * index. Opening a result panel freezes AI cars and the player through GameStopResume, stops the
 * TimeSystem timer and mutes sound; the resume paths undo all three. Rewarded video outcomes come
 * back through VideoComplete and FailureToShow, which branch on reward_time to tell the death
 * offer from the repair offer. In mode 1 it also clears DataStorage.arena_rotate around each stop
 * and sets it again on resume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class GameManager : MonoBehaviour {

    public GameObject generic_controls;
    public GameObject vehicle_controls;
    public VehicleControl vehicle_control;
    public GameObject dialogues;
    public GameObject[] pause_btns;
    public Sprite[] pause_btn_unpressed;
    public Sprite[] pause_btn_pressed;

    public bool is_loaded;
    VehicleControl vehicle_controller;
    SoundManager sound_manager;
    GameObject[] enemy;
    GameObject player;

    TimeSystem time_system;
    /// <summary>
    /// 1 while the pending video is the death offer or the WatchVideo button, and 0 for the repair
    /// offer. FailureToShow reads it to pick the fallback.
    /// </summary>
    int reward_time;//reward handling


    #region initialization
    void Awake()
    {
        // Loading the end-of-round interstitial here, before any panel opens, gives AdShow
        // something to show when pause, fail or finish call it.
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
    }
    void Start()
    {
        RewardedVideoHandler.instance.RequestRewardBasedVideo();
        // These components are fetched from this same GameObject, so VehicleControl, SoundManager
        // and TimeSystem must sit beside GameManager. vehicle_controller has to be set before the
        // ControlSwitching call below uses it.
        vehicle_controller = GetComponent<VehicleControl>();
        sound_manager = GetComponent<SoundManager>();
        ControlSwitching(DataStorage.SteeringSelection());
        player = GameObject.FindGameObjectWithTag("Player");
        time_system = GetComponent<TimeSystem>();
        // Passes 1 to DataStorage.AdsCriteria. The menu scenes show their start interstitial when
        // DataStorage.AdsCriteria() returns 1.
        DataStorage.AdsCriteria(1);

        if (DataStorage.current_mode == 1)
        {
            DataStorage.arena_rotate = true;
        }

    }
    #endregion end of initialization

    #region All control handling
    void ControlSwitching(int input_choice)
    {
        vehicle_controller.SteeringInputChoice(input_choice);

        #region Control handling
        // Child 0 of vehicle_controls is never touched; children 1 to 5 are switched per scheme.
        // Scheme 0 keeps 1, 2 and 3 on, scheme 1 keeps 1 and 5 on, and scheme 2 keeps only 4 on.
        // Every other child is turned off, and for any other value all five are.
        for (int x = 1; x < 6; x++)
        {
            if (input_choice == 0 && x < 4) //for 3 button controls
            {
                vehicle_controls.transform.GetChild(x).gameObject.SetActive(true);
            }
            else if (input_choice == 1)//for tilt controls only two clicking button 
            {
                if (x == 1 || x == 5)
                {
                    vehicle_controls.transform.GetChild(x).gameObject.SetActive(true);
                    continue;
                }
                vehicle_controls.transform.GetChild(x).gameObject.SetActive(false);
            }
            else if (input_choice == 2 && x == 4) //for steering only
            {
                vehicle_controls.transform.GetChild(x).gameObject.SetActive(true);
            }
            else
            {
                vehicle_controls.transform.GetChild(x).gameObject.SetActive(false);
            }
        }
        #endregion end of control handling

        #region setting icon btn control
        //setting screen btn handling
        for (int x = 0; x < 3; x++)
        {
            // Only the pause-menu button at index input_choice gets the pressed sprite, so
            // pause_btns and both sprite arrays need at least three entries.
            if (x == input_choice)
            {
                pause_btns[x].GetComponent<Image>().sprite = pause_btn_pressed[x];
            }
            else
            {
                pause_btns[x].GetComponent<Image>().sprite = pause_btn_unpressed[x];
            }
        }
        #endregion end of setting btn control
    }
    #endregion end of control handling

    #region pause screen control btns
    #region complete btn handling
    public void ControlsHandling(string name)
    {
        sound_manager.ButtonPress();
        // Pause and the three steering choices ("0", "1", "2") leave time frozen, because the
        // steering buttons sit inside the pause menu. Every other name, including Resume and
        // unknown ones, restores Time.timeScale to 1 before its branch runs.
        if (name != "Pause" && name != "0" && name != "1" && name != "2")
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }

        if (name == "Home")
        {
            // Scene changes use build index offsets and so depend on the build order: Home goes
            // four scenes back from this one.
            Application.LoadLevel(Application.loadedLevel - 4);
        }
        else if (name == "Pause")
        {
            dialogues.transform.GetChild(0).gameObject.SetActive(true);
            time_system.TimeStopResume(false);
            sound_manager.SoundHandling(false);
            AdShow();
        }
        else if (name == "0" || name == "1" || name == "2")
        {
            // Here the name is a single digit, so int.Parse gets a valid number. The choice is
            // stored first and then applied to the controls.
            DataStorage.SteeringSelection(int.Parse(name));
            ControlSwitching(int.Parse(name));
        }
        else if (name == "Restart")
        {
            //restart from beginning
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (name == "Rate")
        {
            // Rate and Dismiss both hide dialogue child 5, the prompt ActivePanel raises on levels
            // 2 and 6. Only Rate passes 1 to DataStorage.Rating, which keeps that prompt from
            // opening again.
            AGameUtils.rateUsLink();
            DataStorage.Rating(1);
            dialogues.transform.GetChild(5).gameObject.SetActive(false);
        }
        else if (name == "Dismiss")
        {
            dialogues.transform.GetChild(5).gameObject.SetActive(false);
        }
        else if (name == "Next")
        {
            // Stores current_level + 1 and then loads the scene one build index below this one.
            DataStorage.CurrentLevel(DataStorage.current_level + 1);
            Application.LoadLevel(Application.loadedLevel - 1);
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
        else if (name == "Ad")
        {
            // After opening the link, passes 1 to DataStorage.PopUp, which stops ActivePanel and
            // waitForGameOver from raising child 7 again. AdCross only hides it.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game4");
            DataStorage.PopUp(1);
            dialogues.transform.GetChild(7).gameObject.SetActive(false);
        }
        else if (name == "AdCross")
        {
            dialogues.transform.GetChild(7).gameObject.SetActive(false);
        }
        #endregion end of complete btn handling

        #region video panel
        //video panel
        else if (name == "WatchVideo")
        {
            // The WatchVideo button uses value 1, the same marker RewardedPanel sets, so a failed
            // show falls through to the fail panel.
            WatchVideo(1);
        }
        else if (name == "CancelVideo")
        {
            FailureToShow();
        }
        #endregion end of video panel

        #region restart panel
        //restart panel
        else if (name == "Repair")
        {
            // Requests a video with value 0 and freezes play while it runs. If no reward is
            // loaded, WatchVideo shows child 2 instead, and the Ok branch below undoes this
            // freeze.
            WatchVideo(0);
            GameStopResume(true);
            time_system.TimeStopResume(false);
            if (DataStorage.current_mode == 1)
            {
                DataStorage.arena_rotate = false;
            }
        }
        else if(name=="Ok")
        {
            DeactivePanel(2);
            GameStopResume(false);
            time_system.TimeStopResume(true);
            // Sound and music come back after one second of scaled time.
            StartCoroutine(waitForSound(true));
            if (DataStorage.current_mode == 1)
            {
                DataStorage.arena_rotate = true;
            }
        }
        #endregion end of restart panel
        // Resume is tested outside the chain above. It hides the pause dialogue and resumes the
        // timer and vehicle sound; timeScale was already set to 1 at the top.
        if (name == "Resume")
        {
            dialogues.transform.GetChild(0).gameObject.SetActive(false);
            time_system.TimeStopResume(true);
            sound_manager.SoundHandling(true);
        }

    }
    #endregion end of pause screen control btns

    #region Panel showing
    /// <summary>
    /// Stops play and shows a dialogue child. Value 3 is the fail panel and plays the fail sound.
    /// Value 4 is level completion, whose panel opens only after the delay in waitForGameOver. Any
    /// other value, such as 1 for the video offer, is shown at once. Time.timeScale is not changed
    /// here, so the one-second waitForSound still completes.
    /// </summary>
    public void ActivePanel(int value)
    {

        if (DataStorage.current_mode == 1)
        {
            DataStorage.arena_rotate = false;
        }
        StartCoroutine(waitForSound(false));
        GameStopResume(true);
        time_system.TimeStopResume(false);
        if (value == 3)
        {
            sound_manager.LevelFail();
        }

        if (value == 3 || value == 4)
        {
            AdShow();
            vehicle_control.StopAudioSource();
            // The rating prompt (child 5) is raised only after levels 2 and 6, and only while
            // DataStorage.Rating() is not 1. The ad pop-up (child 7) below follows the same
            // pattern for levels 3 and 9 with DataStorage.PopUp().
            if (DataStorage.current_level == 2 || DataStorage.current_level == 6)
            {
                if (DataStorage.Rating() != 1)
                {
                    dialogues.transform.GetChild(5).gameObject.SetActive(true);
                }
            }

            if (DataStorage.current_level == 3 || DataStorage.current_level == 9)
            {
                if (DataStorage.PopUp() != 1)
                {
                    dialogues.transform.GetChild(7).gameObject.SetActive(true);
                }
            }

        }

        if (value != 4)
        {
            dialogues.transform.GetChild(value).gameObject.SetActive(true);
        }
        if (value == 4)
        {
            // Unlocks the next level only when this level is the furthest one reached in the
            // current mode and is not 9. For example, finishing level 4 with stored progress 4
            // stores 5, while replaying level 2 with progress 4 changes nothing.
            if (DataStorage.current_mode == 0)
            {
                if (DataStorage.current_level == DataStorage.UnderWaterLevel() && DataStorage.current_level != 9)
                {
                    DataStorage.UnderWaterLevel(DataStorage.current_level + 1);
                }
            }
            else
            {
                if (DataStorage.current_level == DataStorage.WhirlPoolLevel() && DataStorage.current_level != 9)
                {
                    DataStorage.WhirlPoolLevel(DataStorage.current_level + 1);
                }
            }
            time_system.GameOverTime();
            time_system.MedalsShow();
            // Level 9 ends on dialogue child 6 instead of the usual finish panel, child 4.
            if (DataStorage.current_level == 9)
            {
                StartCoroutine(waitForGameOver(6));
            }
            else
            {
                StartCoroutine(waitForGameOver(4));
            }
        }
    }

    /// <summary>
    /// Opens the given finish panel after 1.9 seconds of scaled time, checks the ad pop-up again
    /// for levels 3 and 9, then plays the completion sound.
    /// </summary>
    IEnumerator waitForGameOver(int value)
    {
        yield return new WaitForSeconds(1.9f);
        dialogues.transform.GetChild(value).gameObject.SetActive(true);

        if (DataStorage.current_level == 3 || DataStorage.current_level == 9)
        {
            if (DataStorage.PopUp() != 1)
            {
                dialogues.transform.GetChild(7).gameObject.SetActive(true);
            }
        }
        sound_manager.LevelComplete();
    }

    public void DeactivePanel(int value)
    {
        dialogues.transform.GetChild(value).gameObject.SetActive(false);
    }
    void AdShow()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

    }
    #endregion end of Panel showing

    #region video handling
    /// <summary>
    /// Handles a finished rewarded video. It closes the video offer (child 1), unfreezes cars and
    /// timer, refills health through PlayerHealth on this object, hides the repair button and
    /// restores sound a second later.
    /// </summary>
    public void VideoComplete()
    {
        if (DataStorage.current_mode == 1)
        {
            DataStorage.arena_rotate = true;
        }
        DeactivePanel(1);
        GameStopResume(false);
        time_system.TimeStopResume(true);
        GetComponent<PlayerHealth>().ResetHealth();
        Repair(false);
        StartCoroutine(waitForSound(true));
    }

    /// <summary>
    /// With reward_time 1, a video that could not be shown ends the level on the fail panel. With 0
    /// (repair), play resumes through the Ok path, which also plays the button sound.
    /// </summary>
    public void FailureToShow()
    {
        if (reward_time == 1)
        {
            DeactivePanel(1);
            ActivePanel(3);
        }
        else
        {
            ControlsHandling("Ok");
        }
    }
    #endregion end of video handling

    #region other methods
    /// <summary>
    /// WaitForSeconds counts scaled time, so this never finishes while Time.timeScale is 0.
    /// </summary>
    IEnumerator waitForSound(bool value)
    {
        yield return new WaitForSeconds(1);
        sound_manager.SoundHandling(value);
        sound_manager.MusicHandling(value);
    }
    /// <summary>
    /// Shows or hides the first child of generic_controls. PlayerHealth turns it on once health
    /// reaches 0.25, and VideoComplete turns it off.
    /// </summary>
    public void Repair(bool value)
    {
        generic_controls.transform.GetChild(0).gameObject.SetActive(value);
    }
    public void RewardedPanel()
    {
        // This is the death offer, so skipping it (CancelVideo) ends the level in FailureToShow.
        reward_time = 1;
        if (DataStorage.current_mode == 1)
        {
            DataStorage.arena_rotate = false;
        }
        ActivePanel(1);

    }
    #endregion end of other methods


    #region video handling
    /// <summary>
    /// Only the repair request (value 0) falls back to dialogue child 2 and a fresh request when no
    /// reward is loaded. Value 1 always calls ShowRewardBasedVideo.
    /// </summary>
    public void WatchVideo(int value)
    {
        if (DataStorage.current_mode == 1)
        {
            DataStorage.arena_rotate = false;
        }
        reward_time = value;
        if (value == 0 && RewardedVideoHandler.instance.isRewardLoaded() == false)
        {
            dialogues.transform.GetChild(2).gameObject.SetActive(true);
            RewardedVideoHandler.instance.RequestRewardBasedVideo();
        }
        else
        {
            RewardedVideoHandler.instance.ShowRewardBasedVideo(RewardedVideoType.HealthReward);
        }
    }
    #endregion end of video handling

    #region freezing the cars
    public void GameStopResume(bool value)
    {
        // AI cars are found by tag on every call, so cars added later are covered too. Each one
        // needs a Rigidbody, and making it kinematic stops physics from moving it. The player is
        // paused through its RigidbodyPause instead.
        enemy = GameObject.FindGameObjectsWithTag("AICar");
        for (int x = 0; x < enemy.Length; x++)
        {
            enemy[x].GetComponent<Rigidbody>().isKinematic = value;
            Debug.Log(x + "   " + value);
        }
        player.GetComponent<EVP.RigidbodyPause>().pause = value;
    }
    #endregion end of freezing the cars
}
