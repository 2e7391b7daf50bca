// ZennoVik framework: the web addresses shared by every app; the game's Constant derives from it.
namespace ZennoVik
{
    /// <summary>
    /// Web page and web view addresses. They follow the API base URL setting
    /// (APIBase.baseURL: its scheme and host[:port]); without one they point at http://localhost.
    /// </summary>
    public class ConstantBase
    {
        public static string WEBPAGE_PROTOCOL { get { return BaseUri() != null ? BaseUri().Scheme : "http"; } }
        public static string WEBPAGE_BASE_DOMAIN { get { return BaseUri() != null ? BaseUri().Authority : "localhost"; } }
        public static string WEBVIEW_PROTOCOL { get { return WEBPAGE_PROTOCOL; } }
        public static string WEBVIEW_BASE_DOMAIN { get { return WEBPAGE_BASE_DOMAIN; } }

        private static System.Uri BaseUri()
        {
            System.Uri uri;
            return System.Uri.TryCreate(APIBase.baseURL, System.UriKind.Absolute, out uri) && uri.Host.Length > 0 ? uri : null;
        }
    }
}
