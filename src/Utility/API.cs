/*
 * Posts to the count-master endpoint and saves the returned count in PreviewLabs player prefs
 * under the key countMaster.
 */
using ZennoVik;
using ZennoVik.UI;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;
using Model;
using System.Collections;
using System.Collections.Generic;
using PreviewLabs;
using UnityEngine;
using MiniJSON;

namespace Utility
{
    public class API : APIBase
    {
        private static HTTP.OnSuccessDelegate onSuccessDelegate;
        private static HTTP.OnFailureDelegate onFailureDelegate;

        public API()
        {
        }

        public static void SendCountMaster()
        {
            string url = CreateURL("/ja/puzzleAndTales/set/count/master");

            // onSuccessDelegate
            HTTP.OnSuccessDelegate onSuccessDelegate = (string responseText, Dictionary<string, string> responseHeaders) =>
            {
                IDictionary jsonData = Json.Deserialize(responseText) as IDictionary;
                // The deserializer boxes integers as long, so the value is unboxed to long before
                // it is narrowed to int. A missing count throws here.
                PreviewLabs.PlayerPrefs.SetInt("countMaster", (int)(long)jsonData["count"]);
            };

            // onFailureDelegate
            HTTP.OnFailureDelegate onFailureDelegate = (HTTP.ErrorCode errorCode, string errorMessage) =>
            {
                // Failures are only logged, and the stored count keeps its previous value.
                Debug.LogError("An error occured! [" + errorCode + ": " + errorMessage + "]");
            };

            // The request is sent with no body, and its outcome is handled through the two local
            // delegates.
            HTTP.POST(url, null, onSuccessDelegate, null, onFailureDelegate);
        }
    }
}
