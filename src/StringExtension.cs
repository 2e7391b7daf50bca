using System.Collections.Generic;

/// <summary>
/// Small helpers the game calls both as extensions and statically.
/// </summary>
public static class StringExtension
{
	/// <summary>
	/// string.Format under a C-like name: "Game:{0:D2}".Sprintf(3) gives "Game:03".
	/// </summary>
	public static string Sprintf(this string format, params object[] args)
	{
		return string.Format(format, args);
	}

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates with UnityEngine.Random).
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
	}
}
