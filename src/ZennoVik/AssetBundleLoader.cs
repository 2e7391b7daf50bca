// ZennoVik framework: asset bundle loading, with no bundle server behind it.
using System.Collections;
using System.IO;
using UnityEngine;

namespace ZennoVik
{
    /// <summary>
    /// Loads asset bundles from the cache in the save folder (AssetBundles/&lt;name&gt;). There is no
    /// bundle server, so a bundle that is not cached reports failure.
    /// </summary>
    public class AssetBundleLoader
    {
        private static AssetBundleLoader _instance;
        public static AssetBundleLoader instance { get { return _instance ?? (_instance = new AssetBundleLoader()); } }

        public int maxParallelDownload = 4;
        private int loading;

        public bool canParallelDownload { get { return loading < maxParallelDownload; } }

        public void Reset()
        {
            loading = 0;
        }

        public static bool IsCached(ResourceInformation ri)
        {
            if (ri == null || string.IsNullOrEmpty(ri.name) || string.IsNullOrEmpty(UnityEngine.Application.persistentDataPath)) { return false; }
            return File.Exists(Path.Combine(UnityEngine.Application.persistentDataPath, "AssetBundles", ri.name));
        }

        /// <summary>
        /// Takes one frame, then completes for a cached bundle and fails for any other.
        /// </summary>
        public IEnumerator LoadFromAssetBundle(ResourceInformation ri, GameObject go, OnCompleteLoadAssetBundleDelegate onComplete, OnFailureLoadAssetBundleDelegate onFailure, OnTimeoutLoadAssetBundleDelegate onTimeout)
        {
            loading++;
            yield return null;
            loading = Mathf.Max(0, loading - 1);
            if (IsCached(ri))
            {
                if (onComplete != null) { onComplete(ri, go, null); }
                yield break;
            }
            string message = "no asset bundle server for " + (ri != null ? ri.name : "null");
            Debug.LogWarning("AssetBundle " + message);
            if (onFailure != null) { onFailure(ri, go, message); }
        }
    }
}
