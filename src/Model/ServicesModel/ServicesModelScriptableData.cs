/*
 * Asset of per-service settings, mostly platform-specific identifier strings plus a coin count,
 * grouped into nested serializable classes so each service shows as its own foldout in the Unity
 * inspector.
 */
using UnityEngine;
using System;

namespace Assets.Project.Scripts.Model.ServicesModel
{
    [System.Serializable]
    public class ServicesModelScriptableData : ScriptableObject
    {
        [Serializable]
        public class GameServicesData
        {
            /// <summary>
            /// Each service that differs by platform keeps separate iPhone and Android values.
            /// </summary>
            public string IphoneLeaderboardID;
            public string AndroidLeaderboardID;
        }

        [Serializable]
        public class RatePopupData
        {
            public string ApplicationIDForIphone;
            public string BundleIDForAndroid;
        }

        [Serializable]
        public class InAppsData
        {
            public int CoinsAfterWatchingVideo;
            public string NoAdsID;
        }

        [Serializable]
        public class FlurryData
        {
            public string IphoneID;
            public string AndroidID;
        }
        [Serializable]
        public class HeyzappData
        {
            public string ID;
        }
        [Serializable]
        public class UnityAnalyticsData
        {
            public string ID;
        }

        /// <summary>
        /// Unity serializes these public fields, so their values come from the asset rather than
        /// from code.
        /// </summary>
        public GameServicesData GameServices;
        public RatePopupData RatePopup;
        public InAppsData InApps;
        public HeyzappData Heyzapp;
        public FlurryData Flurry;
        public UnityAnalyticsData UnityAnalytics;

        public string ShareStringToFormat;
    }
}
