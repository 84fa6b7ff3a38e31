/*
 * Access to a loaded custom template ad. Assets are read by name as text or image bytes, and
 * clicks and impressions are reported back per asset.
 */
using System.Collections.Generic;

using UnityEngine;

using GoogleMobileAds.Api;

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
