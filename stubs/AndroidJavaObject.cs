// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject) and the interstitial ad plug-in
// "com.example.googleplayplugin.playads" that src/AdmobInterstitial.cs reaches through it. An ad service
// is not rebuilt: a request is filled at once while fill is on, and an ad shown is a line on standard
// output.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Whether the ad network has an ad to give; turned off to play a request that gets none.
        /// </summary>
        public static bool fill = true;

        string unitId;

        bool loaded;

        public AndroidJavaObject(string className, object[] args)
        {
        }

        public void Call(string methodName, object[] args)
        {
            if (methodName == "playintads")
            {
                unitId = (string)args[0];
                loaded = fill;
            }
            else
            {
                if (methodName == "displayInterstitial")
                {
                    Console.WriteLine("ad: interstitial " + unitId + " shown");
                    loaded = false;
                }
            }
        }

        public T Call<T>(string methodName, object[] args)
        {
            // The plug-in answers one query, "isInterstitialLoaded".
            return (T)(object)loaded;
        }
    }
}
