/*
 * Repair screen that shows the saved armor and nitro on sliders. Start requests an interstitial ad
 * from Google Mobile Ads; Update shows it once it has loaded while "showAds" is 1, then clears the
 * flag. ShowRewardedAd plays a Unity Ads rewarded video. Watching it to the end refills armor and
 * nitro to 100 and refreshes the sliders; skipping or failing gives nothing.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class repairMP : MonoBehaviour
{
	public Slider armorMP;
	public Slider nitroMP;
	private InterstitialAd interstitial;

	private void Start()
	{
		RequestInterstitial();
		armorMP.value = PlayerPrefs.GetFloat("armorMP");
		nitroMP.value = PlayerPrefs.GetFloat("nitro");
	}

	private void Update()
	{
		// Checked every frame because loading finishes asynchronously, so whichever comes later,
		// the flag or the load, triggers the show.
		if (PlayerPrefs.GetInt("showAds") == 1 && interstitial.IsLoaded())
		{
			interstitial.Show();
			PlayerPrefs.SetInt("showAds", 0);
			Debug.Log("YES");
		}
	}

	public void ShowRewardedAd()
	{
		Debug.Log("ок");
		// If no rewarded video is ready, the call does nothing.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", showOptions);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			PlayerPrefs.SetFloat("armorMP", 100f);
			PlayerPrefs.SetFloat("nitro", 100f);
			armorMP.value = PlayerPrefs.GetFloat("armorMP");
			nitroMP.value = PlayerPrefs.GetFloat("nitro");
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	private void OnDestroy()
	{
		// Each visit creates a new native interstitial, so it is released when the screen closes.
		interstitial.Destroy();
	}

	private void RequestInterstitial()
	{
		string unitId = "YOUR_AD_UNIT_ID";
		interstitial = new InterstitialAd(unitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
}
