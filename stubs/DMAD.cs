// Stand-in for the DMAD ad manager: no ads, no network. Each call prints what was asked; ShowRateUs and
// ShowMoreFun return the store addresses that the host sets.
public class DMAD
{
	public static DMAD Instance { get; } = new DMAD();
	public string RateUsAddress, MoreFunAddress;

	static void Say(string what) => System.Console.WriteLine("DMAD: " + what);
	public void LogEvent(string name) => Say("event " + name);
	public void ShowBanner() => Say("banner shown");
	public void HideBanner() => Say("banner hidden");
	public void ShowInterstitial(string placement) => Say("interstitial " + placement);
	public void ShowCrossPromotion(string placement) => Say("cross promotion " + placement);
	public void ShowRewardBasedVideo() => Say("rewarded video");
	public void ShowCustomMoreFun() => Say("more-fun panel shown");
	public void HideCustomMoreFun() => Say("more-fun panel hidden");
	public string ShowRateUs() { Say("rate us"); return RateUsAddress; }
	public string ShowMoreFun() { Say("more fun"); return MoreFunAddress; }
}
