using UnityEngine;
using ZennoVik.Utility;

namespace ZennoVik
{
	/// <summary>
	/// OnCompleteLoadAssetBundle delegate.
	/// </summary>
	public delegate void OnCompleteLoadAssetBundleDelegate(ResourceInformation resourceInformation, GameObject go, AssetBundle assetBundle);

	/// <summary>
	/// OnFailureLoadAssetBundle delegate.
	/// </summary>
	public delegate void OnFailureLoadAssetBundleDelegate(ResourceInformation resourceInformation, GameObject go, string errorMessage);

	/// <summary>
	/// OnTimeoutLoadAssetBundle delegate.
	/// </summary>
	public delegate void OnTimeoutLoadAssetBundleDelegate(ResourceInformation resourceInformation, GameObject go, string errorMessage);
}
