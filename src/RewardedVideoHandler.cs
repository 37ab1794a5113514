using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and shows the rewarded video, and hands its reward or failure to the GameManager on
/// the same object.
/// </summary>
public class RewardedVideoHandler : MonoBehaviour {

    public static RewardedVideoHandler instance;
    public string ad_unit_id = "rewarded-video";

    RewardedVideoAd reward_video = new RewardedVideoAd();
    RewardedVideoType reward_type;

    void Awake()
    {
        instance = this;
        reward_video.OnAdRewarded += VideoRewarded;
        reward_video.OnAdFailedToLoad += VideoFailed;
    }

    public void RequestRewardBasedVideo()
    {
        reward_video.LoadAd(new AdRequest(), ad_unit_id);
    }

    public bool isRewardLoaded()
    {
        return reward_video.IsLoaded();
    }

    /// <summary>
    /// The next video is asked for at once, so a later repair finds one loaded.
    /// </summary>
    public void ShowRewardBasedVideo(RewardedVideoType type)
    {
        reward_type = type;
        reward_video.Show();
        RequestRewardBasedVideo();
    }

    void VideoRewarded(object sender, EventArgs args)
    {
        if (reward_type == RewardedVideoType.HealthReward)
        {
            GetComponent<GameManager>().VideoComplete();
        }
    }

    void VideoFailed(object sender, AdFailedToLoadEventArgs args)
    {
        GetComponent<GameManager>().FailureToShow();
    }
}
