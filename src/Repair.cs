/*
 * Repair screen: Start copies stored armor and nitro into the sliders and requests an
 * interstitial, which Update shows once it has loaded. A finished rewarded video refills both
 * values to 100 in PlayerPrefs and on the sliders, while a failed one shows the error object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


	public class Repair : MonoBehaviour
	{
        /// <summary>
        /// Keeps the interstitial from being shown more than once for this screen instance.
        /// </summary>
        private bool shown;
		public Slider armor;
		public Slider nitro;
		public GameObject error;
        private GoogleMobileAds.Api.InterstitialAd interstitial;

		// Use this for initialization
		void Start()
		{
			// PlayerPrefs.GetFloat returns 0 for a missing key, so the sliders start empty until a
			// value has been saved.
			armor.value = PlayerPrefs.GetFloat("armor");
			nitro.value = PlayerPrefs.GetFloat("nitro");
            this.RequestInterstitial();
			error.SetActive(false);
		}

		// Update is called once per frame
		void Update()
		{
            // Loading is asynchronous, so the ad is polled each frame and shown on the first frame
            // it reports loaded.
            if (!shown && interstitial.IsLoaded())
            { 
                interstitial.Show();
                shown = true;
                Debug.Log("YES");
            }
		}
        
        public void ShowRewardedAd()
        {
            Debug.Log("ок");
            // When the video is not ready, the call does nothing and no error is shown.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }

        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    // Values are stored first and then read back, so the sliders match what later
                    // scenes load; a skipped video changes nothing.
                    PlayerPrefs.SetFloat("armor", 100);
                    PlayerPrefs.SetFloat("nitro", 100);
                    armor.value = PlayerPrefs.GetFloat("armor");
                    nitro.value = PlayerPrefs.GetFloat("nitro");
                    error.SetActive(false);
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    error.SetActive(true);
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
            string adUnitId = "YOUR_AD_UNIT_ID";
            // Create an interstitial.
            interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
            // Create an empty ad request.
            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            // Load the interstitial with the request.
            interstitial.LoadAd(request);
        }
	}
