// ZennoVik framework: the build's revision and asset bundle version, from the game's Constant.
namespace ZennoVik
{
    public class BuildSetting
    {
        private static BuildSetting _instance;
        public static BuildSetting instance { get { return _instance ?? (_instance = new BuildSetting()); } }

        public string appBuildRevision = global::Constant.APP_BUILD_REVISION;
        public int assetBundleVersion = global::Constant.ASSET_BUNDLE_BASE_VERSION;
    }
}
