using UnityEngine;
using ZennoVik.UI;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Utility;

namespace ZennoVik
{
	/// <summary>
	/// OnCompleteGetAssetBundleList delegate.
	/// </summary>
	public delegate void OnCompleteGetAssetBundleListDelegate(string[] assetBundlePathList);
}
