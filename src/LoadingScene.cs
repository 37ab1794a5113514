/*
 * Hides the banner ad, then loads the scene at the next build index asynchronously; Start runs as
 * a coroutine that waits on that load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class LoadingScene : MonoBehaviour {

	// Use this for initialization
    IEnumerator Start()
    {
        MoPubAds.hideBanner(MoPubAds._bannerAdUnitId); // hide the banner
        AsyncOperation async=Application.LoadLevelAsync(Application.loadedLevel + 1);
        yield return async;
    }
}
