/*
 * Collects the app's fixed settings as constants: its identifier, build revision, asset bundle and
 * market settings, application IDs, a prefs key, relative API and web paths, the default review
 * dialog texts and banner codes.
 */
using UnityEngine;

/// <summary>
/// Every member is const, so its value is copied into each caller at build time, and changing one
/// means rebuilding everything that uses it.
/// </summary>
public class Constant : ZennoVik.ConstantBase {
    public const string APP_IDENTIFIER = "tv.zennovik.app.PuzzleAndTales";
    public const string APP_BUILD_REVISION = "1.0.1";
    public const int APP_APPLE_ID = 0;
    
    // AssetBundle
    public const int ASSET_BUNDLE_BASE_VERSION = 2;
    public const bool ASSET_BUNDLE_USE_CDN = true;
    
    // SingleScene
    public const bool IS_SINGLE_SCENE = true;
    
    // Market
    public const int MARKET_TYPE = 1;

    // Application
	public const int APPLICATION_ID = 15;
	public const string APPLICATION_HASH = "";

	// KSFamilyWorld
	public const int KSFW_APPLICATION_ID = 4;
	public const string KSFW_APPLICATION_HASH = "YOUR_KSFW_APPLICATION_HASH";

	// Physical Application Name
    public const string APPLICATION_NAME_PHYSICAL = "PuzzleAndTales";

    /// <summary>
    /// This is the key name under which a count is saved in player preferences, so any code that
    /// reads or writes that count must use this same string.
    /// </summary>
    public const string PLAYER_PREF_KEY_COUNT_MASTER = "countMaster";


    // APIs
    public const string API_URI_COUNT_MASTER = "/ja/puzzleAndTales/set/count/master";

    // Resources
    public const string REVIEW_DEFAULT_TITLE = "ご協力おねがいします";
    /// <summary>
    /// The \n sequences split the message into three lines.
    /// </summary>
    public const string REVIEW_DEFAULT_MESSAGE = "今後の無料リリース継続の\n励みにさせていただきますので、\n是非ご意見をお聞かせください！";
    public const string REVIEW_BUTTON_TEXT_WRITE = "協力をしてあげる";
    public const string REVIEW_BUTTON_TEXT_LATOR = "後で";
    public const string REVIEW_BUTTON_TEXT_NEVER = "以降表示しない";

    // Webpage
    public const string WEBPAGE_URI_AGREEMENT = "/{locale}/app/code0015/agreement/Android";

    // WebView
    public const string WEBVIEW_URI_MORE_APPS = "";

    // Banner
	public const int ANNOUNCEMENT = 7;
	public const int ADVERTISE_TYPE_THOMAS_INDUCTION = 201;
    public const int CODE_ADVERTISE_BANNER = 10002;

    // WebView
    public const string WEBVIEW_URI_INTRODUCTION_MOVIE = "/ja_JP/common/app/introduction?application_id={0}";
}
