/*
 * Contract for reading a loaded custom template native ad: its template id, its text and image
 * assets by key, and its asset names. It also reports clicks and impressions.
 */
#region

using System.Collections.Generic;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();
        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
