/*
 * Checks the remote config and the interstitial count through Host, whose local server answers
 * each config path with the reply a test passes to Host.Load. Each test loads the menu and then
 * runs frames until ReadFromTxt.instance holds the expected values, since the downloads finish off
 * the frame loop. AdsController's count is static and carries over between tests. AdsDue therefore
 * first brings it to one short of a multiple of three and then reloads the menu, so the menu's own
 * delayed count is the one that shows the ad.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class ConfigAndAdsTests
{
    static ReadFromTxt Config => ReadFromTxt.instance;
    static int Shown => AdNetwork.Interstitial.shown.Count;

    [Fact]
    public void TheConfigIsDownloaded()
    {
        Host.Load(1, path => path.EndsWith("adson.txt") ? "on" : "id-1");
        Host.RunUntil(() => Config.adson && Config._Interstitial == "id-1" && Config._BundleIDForAd == "id-1", 5);
    }

    [Fact]
    public void EmptyRepliesAreAskedAgainButCheckAdKeepsOne()
    {
        int asked = 0, askedAdsOn = 0;
        // Lets earlier requests be answered first.
        Host.Load(1);
        Host.RunUntil(() => Config._Interstitial == "off" && Config._BundleIDForAd == "off", 5);
        // Check's and CheckAd's first requests both get an empty reply.
        CountdownEvent firstTwo = new CountdownEvent(2);
        Host.Load(1, path =>
        {
            if (path.EndsWith("adson.txt")) return Interlocked.Increment(ref askedAdsOn) == 1 ? "" : "on";
            if (Interlocked.Increment(ref asked) > 2) return "id-2";
            firstTwo.Signal();
            firstTwo.Wait();
            return "";
        });
        Host.RunUntil(() => Config.adson && Config._Interstitial == "id-2", 5);
        Assert.Equal("", Config._BundleIDForAd);
    }

    /// <summary>Counts until the next count is the third, then opens the menu anew with ads on.</summary>
    static void AdsDue()
    {
        Host.Load(1, path => path.EndsWith("adson.txt") ? "on" : "id-3");
        Host.RunUntil(() => Config.adson && Config._Interstitial == "id-3", 5);
        // Counting until an ad appears leaves the count on a multiple of three, and the two counts
        // after the loop leave it one short.
        int before = Shown;
        while (Shown == before) AdsController.instance.counter();
        AdsController.instance.counter();
        AdsController.instance.counter();
        Host.Load(1, Host.Reply);
    }

    [Fact]
    public void TheMenuCountsAfterThreeSecondsAndEveryThirdCountShowsAnAd()
    {
        AdsDue();
        int before = Shown;
        // 2.5 seconds stay below the three seconds after the load, and 0.6 more cross them.
        Engine.Run(2.5f);
        Assert.Equal(before, Shown);
        Engine.Run(0.6f);
        Assert.Equal(before + 1, Shown);
        Assert.Equal("id-3", AdNetwork.Interstitial.shown[^1]);
    }

    [Fact]
    public void OpeningALevelCancelsThePendingCount()
    {
        AdsDue();
        int before = Shown;
        Host.Get<M_Main>("Menu").OpenLevel1();
        // 3.5 seconds pass the point where the count would fire, so an unchanged ad total means
        // opening the level cancelled it.
        Engine.Run(3.5f);
        Assert.Equal(before, Shown);
    }

    [Fact]
    public void WithAdsOffNoAdShows()
    {
        Host.Load(1);
        Host.RunUntil(() => Config._Interstitial == "off", 5);
        int before = Shown;
        for (int i = 0; i < 3; i++) AdsController.instance.counter();
        Assert.False(Config.adson);
        Assert.Equal(before, Shown);
    }
}
