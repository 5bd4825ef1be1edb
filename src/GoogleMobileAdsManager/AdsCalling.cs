/*
 * Lazily created singleton that forwards each ad request to DMAD.Instance. The interstitial and
 * cross-promotion calls pass fixed placement strings, and the banner and rewarded-video calls take
 * no argument.
 */
using UnityEngine;

public class AdsCalling{

	private static AdsCalling instance;

	AdsCalling(){} 

	public static AdsCalling Instance
	{
		get {
			if(instance==null)
				instance = new AdsCalling();
			return instance;
		}
	}

	public void ShowBanner() {
		DMAD.Instance.ShowBanner();
	}

	public void HideBanner() {
		DMAD.Instance.HideBanner();
	}

	public void ShowInterstitial() { 

		DMAD.Instance.ShowInterstitial("Interstitial"); 
	}
	
	public void ShowCrossPromotion() {
		DMAD.Instance.ShowCrossPromotion("CP"); 
	}
	
	public void ShowRewardBasedVideo() {
		DMAD.Instance.ShowRewardBasedVideo(); 
	}

}
