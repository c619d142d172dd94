// Stand-in for the Adsetus ad service: shows no ad, only logs the request.
using UnityEngine;

public static class Adsetus
{
    public static void ShowAd() => Debug.Log("Adsetus: ad requested (stand-in, none shown)");
}
