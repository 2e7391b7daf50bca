// ZennoVik framework: opening links outside the app.
using UnityEngine;

namespace ZennoVik.Utility
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            OpenURL(url, null);
        }

        /// <summary>
        /// Opens url, or fallback when url is empty or not an absolute URL; logs a warning when
        /// neither can be opened.
        /// </summary>
        public static void OpenURL(string url, string fallback)
        {
            if (IsValid(url)) { UnityEngine.Application.OpenURL(url); }
            else if (IsValid(fallback)) { UnityEngine.Application.OpenURL(fallback); }
            else { Debug.LogWarning("OpenURL: no valid URL in \"" + url + "\" or \"" + fallback + "\""); }
        }

        private static bool IsValid(string url)
        {
            System.Uri uri;
            return !string.IsNullOrEmpty(url) && System.Uri.TryCreate(url, System.UriKind.Absolute, out uri);
        }
    }
}
