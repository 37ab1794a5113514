using UnityEngine;

/// <summary>
/// Store links shared by the menus and the match.
/// </summary>
public static class AGameUtils {

    public static void rateUsLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cararena");
    }

    public static void moreAppsLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
    }
}
