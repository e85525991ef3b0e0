using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Exposes publicly available methods for a NativeCustomTemplateAd object.
    public interface ICustomNativeTemplateClient
    {
        // Returns the ID of this CustomNativeTemplateAd, which corresponds
        // to the template ID defined in the DFP UI.
        string GetTemplateId();

        // Returns the value associated with this key as a byte array. If the
        // value is not of type byte array or if there is no value for this key,
        // then returns null.
        byte[] GetImageByteArray(string key);

        // Returns a list of all available assets.
        List<string> GetAvailableAssetNames();

        // Returns the value associated with this key as string.
        string GetText(string key);

        // Simulates a click on the asset with key specified in |assetName| and
        // records an impression on the NativeCustomTemplateAd object if
        // not done already.
        void PerformClick(string assetName);

        // Manually records and impression for the NativeCustomTemplateAd object.
        void RecordImpression();
    }
}
