// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): it shows no ads; it is ready once
// initialized and prints a line for each ad it would show.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string appId, bool testMode) => initialized = true;
        public static bool isReady() => initialized;
        public static void Show() => Console.WriteLine("Unity Ads: shows an ad");
    }
}
