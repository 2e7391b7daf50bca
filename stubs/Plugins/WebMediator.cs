// Stand-in for the WebMediator web-view plug-in: nothing is shown; it remembers the URL, margins and visibility.
using UnityEngine;

public static class WebMediator
{
	public static bool installed;
	public static string url;
	public static int marginLeft, marginTop, marginRight, marginBottom;
	public static bool visible;

	public static void Install()
	{
		installed = true;
	}

	public static void SetMargin(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public static void LoadUrl(string newUrl)
	{
		url = newUrl;
		Debug.Log("WebMediator LoadUrl " + newUrl);
	}

	public static void Show()
	{
		visible = true;
	}

	public static void Hide()
	{
		visible = false;
	}
}
