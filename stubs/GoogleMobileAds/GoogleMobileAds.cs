// Stand-in for the Google Mobile Ads plug-in: the types that GoogleMobileAds.Common names, and a
// rewarded video with no network. A video is loaded two seconds (real time) after it was asked
// for; showing it pays the reward, or reports the failure when none is loaded, on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class RewardedVideoAd
    {
        public const float load_seconds = 2;
        bool loaded;

        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request, string ad_unit_id)
        {
            Engine.After(load_seconds, () => loaded = true);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Engine.After(0, () => OnAdRewarded?.Invoke(this, EventArgs.Empty));
            }
            else
            {
                Engine.After(0, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no video loaded" }));
            }
        }
    }
}
