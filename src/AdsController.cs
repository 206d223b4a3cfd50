using UnityEngine;

/// <summary>
/// Counts menu openings; every third count shows an interstitial when the remote config turns ads on.
/// </summary>
public class AdsController : MonoBehaviour
{
    public static AdsController instance;

    // Static, so the count carries across menu reloads.
    static int count;

    void Awake()
    {
        instance = this;
    }

    public void counter()
    {
        count++;
        if (count % 3 == 0 && ReadFromTxt.instance.adson)
        {
            AdNetwork.Interstitial.Show(ReadFromTxt.instance._Interstitial);
        }
    }
}
