// ZennoVik framework: localized strings for the framework's own dialogs.
using System.Collections.Generic;

namespace ZennoVik
{
    /// <summary>
    /// Strings by key from a small built-in table per language; an unknown key comes back as
    /// itself, and a key missing in the current language falls back to Japanese.
    /// </summary>
    public static class I18N
    {
        public static string currentLanguageCode = "ja";

        private static readonly Dictionary<string, Dictionary<string, string>> table = new Dictionary<string, Dictionary<string, string>>
        {
            { "ja", new Dictionary<string, string>
                {
                    { "Alert.ButtonPositive", "OK" },
                    { "Alert.ButtonNegative", "キャンセル" },
                    { "Alert.NetworkError.Title", "通信エラー" },
                    { "Alert.NetworkError.Message", "ネットワークに接続できませんでした。\n通信環境をご確認ください。" },
                    { "Alert.NetworkError.ButtonPositive", "閉じる" },
                }
            },
            { "en", new Dictionary<string, string>
                {
                    { "Alert.ButtonPositive", "OK" },
                    { "Alert.ButtonNegative", "Cancel" },
                    { "Alert.NetworkError.Title", "Network Error" },
                    { "Alert.NetworkError.Message", "Could not connect to the network.\nPlease check your connection." },
                    { "Alert.NetworkError.ButtonPositive", "Close" },
                }
            },
        };

        public static string GetString(string key)
        {
            Dictionary<string, string> strings;
            string value;
            if (table.TryGetValue(currentLanguageCode ?? "", out strings) && strings.TryGetValue(key, out value)) { return value; }
            if (table["ja"].TryGetValue(key, out value)) { return value; }
            return key;
        }
    }
}
