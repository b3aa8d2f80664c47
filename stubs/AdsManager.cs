// Stand-in for the game's ad service, which cannot be had here: it shows no ad and only counts
// the ads that the game asked for.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public int levelEndAdsAsked;
    public int adsAsked;

    public void ShowMopubAdOnLevelEnd()
    {
        levelEndAdsAsked++;
    }

    public void DisplayAd()
    {
        adsAsked++;
    }
}
