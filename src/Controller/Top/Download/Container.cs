/*
 * Download screen that counts asset bundle downloads and then switches to the menu. Download
 * resets the loader, sets the progress total to the number of asset bundle entries, and starts a
 * coroutine. That coroutine waits for the progress UI and the Download atlas, counts cached
 * bundles at once and starts the rest one at a time while the loader allows parallel work. Each
 * completion advances the progress; when none remain, the asset bundle version is saved and the
 * menu container opened. Perform also schedules the menu switch on its own, 0.25 seconds after the
 * base Perform.
 */
using ZennoVik;
using ZennoVik.Component;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Controller.Top.Download
{
    public class Container : ZennoVik.Component.Container, IBase
    {
        /// <summary>
        /// Read by Download and by every completion callback. The wait loop below also requires it,
        /// its mask and the mask's foreground to exist.
        /// </summary>
        private Progress progress;

        public Container()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape, delegate
                {
                    this.Root().HideContainer<Container>();
                    return true;
                });
                return true;
            };
            base.Prepare();
        }
        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            StartCoroutine("OpenMenuContainer");
        }

        public void Download()
        {
            // Reset runs before anything is counted. InitializeCount must run before the coroutine
            // starts, because each completion calls Proceed.
            AssetBundleLoader.instance.Reset();

            var assetBundleList = ResourceInformationList.instance.Filter(ResourceInformation.LoadType.AssetBundle);
            progress.InitializeCount(assetBundleList.Count);
            StartCoroutine(DownloadAssetBundleAll(assetBundleList));
        }

        IEnumerator DownloadAssetBundleAll(List<ResourceInformation> assetBundleList)
        {
            // Polls every frame until the progress bar parts exist and the Download atlas is
            // ready, then waits one more second before any download starts.
            while (progress == null || progress.progressMask == null || progress.progressMask.progressForeground == null || !ResourceLoader.instance.IsReadyAtlas("Download"))
            {
                yield return 0;
            }

            yield return new WaitForSeconds(1f);

            var onCompleteLoadAssetBundleDelegate = new OnCompleteLoadAssetBundleDelegate(delegate(ResourceInformation ri, GameObject go, AssetBundle assetBundle)
            {
                progress.Proceed();
                if (progress.hasFinished)
                {
                    OnFinishDownload();
                }
            });

            var onFailureLoadAssetBundleDelegate = new OnFailureLoadAssetBundleDelegate(delegate(ResourceInformation ri, GameObject go, string errorMessage)
            {
            });
            var onTimeoutLoadAssetBundleDelegate = new OnTimeoutLoadAssetBundleDelegate(delegate(ResourceInformation ri, GameObject go, string errorMessage)
            {
            });

            foreach (var ri in assetBundleList)
            {
                if (AssetBundleLoader.IsCached(ri))
                {
                    // A cached bundle counts as done without being loaded. The arguments are null
                    // because this callback does not read them.
                    onCompleteLoadAssetBundleDelegate(null, null, null);
                    continue;
                }
                // Waits frame by frame until the loader can take another parallel download, then
                // staggers the starts by 0.01 seconds.
                while (!AssetBundleLoader.instance.canParallelDownload)
                {
                    yield return 0;
                }
                StartCoroutine(AssetBundleLoader.instance.LoadFromAssetBundle(ri, null, onCompleteLoadAssetBundleDelegate, onFailureLoadAssetBundleDelegate, onTimeoutLoadAssetBundleDelegate));
                yield return new WaitForSeconds(0.01f);
            }
        }
        public void OnFinishDownload()
        {
            // The format's first slot gets the empty string, so the key is
            // loadedAssetBundleVersion followed by the build revision. The value stored is the
            // current asset bundle version.
            PreviewLabs.PlayerPrefs.SetInt("loadedAssetBundleVersion{0}{1}".Sprintf(string.Empty, BuildSetting.instance.appBuildRevision), BuildSetting.instance.assetBundleVersion);
            PreviewLabs.PlayerPrefs.Flush();

            StartCoroutine("OpenMenuContainer");
        }

        IEnumerator OpenMenuContainer()
        {
            yield return new WaitForSeconds(0.25f);
            // Switches from this container to the menu container, then hides the main screen.
            this.Root().ToggleContainer<Controller.Menu.Main.Container, Container>(true, false);
            this.Root().HideMain();
        }
    }
}
