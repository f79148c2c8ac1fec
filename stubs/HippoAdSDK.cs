// Stand-in for the Hippo ad SDK (HippoAdSDK, HippoAdSDKEdit), not the real SDK: no ad network is
// reached. The ids given to initRewardedVideoAd count as loaded; showing one raises onReward, then
// onClosed, and uses it up until the next initRewardedVideoAd, as a shown ad is.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HippoAdSDK
{
    public class HippoSDKBase
    {
        public static Action<string, string> onAdload;
        public static Action<string> onReward;
        public static Action<string, string> onError;
        public static Action<string, string> onClosed;
    }

    public class HippoSDKAndroid : HippoSDKBase
    {
        private static readonly List<string> loaded = new List<string>();

        public static void logMode() { Debug.Log("HippoSDK: log mode"); }

        public static void init() { Debug.Log("HippoSDK: init"); }

        public static void registCallBack() { Debug.Log("HippoSDK: callbacks registered"); }

        public static void initRewardedVideoAd(string[] ids)
        {
            foreach (string id in ids)
            {
                if (!loaded.Contains(id)) loaded.Add(id);
                onAdload?.Invoke("RewardedVideo", id);
            }
        }

        public static bool IsLoadedAd(string id) { return loaded.Contains(id); }

        public static void showVideoAd(string id)
        {
            loaded.Remove(id);
            onReward?.Invoke(id);
            onClosed?.Invoke("RewardedVideo", id);
        }
    }
}

namespace HippoAdSDKEdit { }
