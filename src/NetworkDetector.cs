/*
 * Answers network-state queries by calling a Java plugin object on Android. On every other
 * platform each query returns true, so in the editor wifi, 3G and connected all report true at
 * once.
 */
using UnityEngine;

    public class NetworkDetector : MonoBehaviour
    {
        private AndroidJavaObject _detector = null;

        /// <summary>
        /// The Java object is created once, on first use, and only on Android; elsewhere it stays
        /// null and is read only in the Android branches.
        /// </summary>
        private AndroidJavaObject detector {
            get {
                if (Application.platform == RuntimePlatform.Android) {
                    if (_detector == null) {
                        _detector = new AndroidJavaObject("com.QualeZa.UnityPlugin.Main.NetworkDetector");
                    }
                }

                return _detector;
            }
        }

        public bool IsInWifi ()
        {
            switch (Application.platform) {
                case RuntimePlatform.Android:
                return detector.Call<bool>("IsInWifi");
                default:
                return true;
            }
        }

        public bool IsIn3G ()
        {
            switch (Application.platform) {
                case RuntimePlatform.Android:
                return detector.Call<bool>("IsIn3G");
                default:
                return true;
            }
        }

        public bool IsInConnected ()
        {
            switch (Application.platform) {
                case RuntimePlatform.Android:
                return detector.Call<bool>("IsInConnected");
                default:
                return true;
            }
        }
    }
