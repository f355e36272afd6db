/*
 * Declares the client side of a loaded custom native template ad. It reads the template id, asset
 * names, and text and image bytes by key, and records clicks and impressions.
 */
#region

using System.Collections.Generic;

#endregion

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
