// ZennoVik framework: descriptions of the app's resources and where each is loaded from.
using System.Collections.Generic;

namespace ZennoVik
{
    /// <summary>
    /// One resource: its name and whether it comes from Resources or an asset bundle.
    /// </summary>
    public class ResourceInformation
    {
        public enum AudioClipType { SE, BGM, Voice }
        public enum LoadType { Resources, AssetBundle }

        public string name;
        public LoadType loadType;
    }

    /// <summary>
    /// The app's resource list. It is empty: every resource of this build is in Resources and
    /// there is no asset bundle to download.
    /// </summary>
    public class ResourceInformationList
    {
        private static ResourceInformationList _instance;
        public static ResourceInformationList instance { get { return _instance ?? (_instance = new ResourceInformationList()); } }

        public List<ResourceInformation> items = new List<ResourceInformation>();

        public List<ResourceInformation> Filter(ResourceInformation.LoadType loadType)
        {
            return items.FindAll(ri => ri.loadType == loadType);
        }
    }
}
