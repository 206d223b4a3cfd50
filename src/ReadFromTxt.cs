using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReadFromTxt : MonoBehaviour
{
    public static ReadFromTxt instance;

    public bool adson = false;

    private void Awake()
    {
        instance = this;
        _Interstitial = string.Empty;
    }

    //This is my txt file
    public string URLandroid = "https://config-host.example/blox.txt";
    public string URLios = "https://config-host.example/blox.txt";
    public string URLadsOn = "https://config-host.example/bloxadson.txt";
    [HideInInspector]
    public string _Interstitial = string.Empty;
    [HideInInspector]
    public string _BundleIDForAd = string.Empty;

    public void Start()
    {
        StartCoroutine(Check());
        StartCoroutine(CheckAd());
        StartCoroutine(adsOn());
    }
    IEnumerator adsOn()
    {
        WWW w = new WWW(URLadsOn); //assigns 'w' to the text file at the ads switch URL
        yield return w; //waits till the download of 'w' has finished
        if (w.text != null && w.text.Length > 0) //if there is info in the text file at the URL
        {
            Debug.Log("Found ... ==>" + w.text + "<==");
            // Only the exact text "on" enables ads; any other non-empty reply leaves adson false
            // and stops retrying.
            if (w.text == "on")
            {
                adson = true;
            }
        }
        else //if there is not anything at the URL, retry
        {
            // Null or empty text starts a fresh download right away, with no delay or retry limit.
            StartCoroutine(adsOn());
        }
    }
    IEnumerator Check()
    {
        WWW w = new WWW(URLandroid); //assigns 'w' to the text file at the android URL
        yield return w; //waits till the download of 'w' has finished
        if (w.text != null && w.text.Length > 0) //if there is info in the text file at the URL
        {
            Debug.Log("Found ... ==>" + w.text + "<==");
            _Interstitial = w.text; //sets Interstitial to the contents of the text file
            Debug.Log(instance._Interstitial);
        }
        else //if there is not anything at the URL, retry
        {
            StartCoroutine(Check());
        }
    }

    IEnumerator CheckAd()
    {
        // Reads the same URL as Check, so _BundleIDForAd and _Interstitial receive the same text.
        WWW w = new WWW(URLandroid);
        yield return w;
        // Unlike Check, this retries only on a download error; a successful empty reply is stored
        // as is.
        if (w.error != null)
        {
            StartCoroutine(CheckAd());
        }
        else
        {
            _BundleIDForAd = w.text;
        }
    }
}
