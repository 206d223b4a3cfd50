// Stand-in for the ad network's SDK, not the service: it shows no ad and uses no network. Asked for an
// interstitial, it prints the ad unit id and keeps it.
using System;
using System.Collections.Generic;

namespace AdNetwork
{
    public static class Interstitial
    {
        /// <summary>The ad unit ids shown, in order.</summary>
        public static readonly List<string> shown = new List<string>();

        public static void Show(string adUnitId)
        {
            shown.Add(adUnitId);
            Console.WriteLine("Interstitial shown: " + adUnitId);
        }
    }
}
