using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded Unity ad; an ad watched to the end adds RewardCoins to the stored "Coins" that
/// the car store spends.
/// </summary>
public class AdsController : MonoBehaviour
{
    public int RewardCoins = 100;

    public void ShowUnityAd()
    {
        Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + RewardCoins);
        }
    }
}
