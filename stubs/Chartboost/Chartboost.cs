// Stand-in for the Chartboost ads plug-in (plain: prints "[ad] ..." instead of showing an ad).
using UnityEngine;

/// <summary>
/// Ads: an interstitial is a printed line.
/// </summary>
public static class Chartboost
{
    public static void showInterstitial(CBLocation location)
    {
        Debug.Log("[ad] interstitial at " + location);
    }
}

/// <summary>
/// Where in the game an ad is asked for.
/// </summary>
public class CBLocation
{
    public static readonly CBLocation Default = new CBLocation("Default");

    readonly string name;

    CBLocation(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}
