// Stand-in for the ad plug-in: it shows no ad; it prints the banner request.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { Bottom }
	public enum TagForChildrenDirectedTreatment { NOT_TAGGED }

	static readonly AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() => instance;

	public void LoadBannerAd(BannerAdType type, AdLayout layout, Vector3 offset, bool test, object extras, TagForChildrenDirectedTreatment tag)
	{
		System.Console.WriteLine("banner ad " + type + " " + layout);
	}
}
