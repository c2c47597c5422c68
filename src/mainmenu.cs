/*
 * Runs the main menu. On wake it requests a bottom smart banner and hooks AdManager.ExitEvent to
 * alert button clicks. Each frame it polls the two buttons' began flags: continue loads the farm
 * scene, and new game resets saved progress, shows a notice and registers NewLevel as an AdManager
 * callback.
 */
using UnityEngine;

[System.Serializable]
public class mainmenu : MonoBehaviour {
	public uibutton continueButton = null;
	public uibutton newgameButton = null;
	void OnEnable () {
	}
	void OnDisable () {
	}
	void Awake () {
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom, Vector3.zero, false, null, AdmobAd.TagForChildrenDirectedTreatment.NOT_TAGGED);
		// Removing the handler before adding it keeps it from being subscribed twice when the menu
		// wakes again.
		EtceteraAndroidManager.alertButtonClickedEvent -= new System.Action<string> (AdManager.ExitEvent);
		EtceteraAndroidManager.alertButtonClickedEvent += new System.Action<string> (AdManager.ExitEvent);
	}
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
			AdManager.exit ();

		if (Application.platform == RuntimePlatform.Android && !AdManager.Esc && Input.GetKeyDown (KeyCode.Escape)) {
			string[] tombol = new string[]{"Yes","No"};
			AdManager.BuyConsume("Exit Game","Confirm?",tombol,string.Empty);
			AdManager.Esc = true;
			Time.timeScale = 0;
		} 
		else {	
			if (continueButton.began) { 
				Application.LoadLevel ("farm");
				continueButton.began = false;
			}
			if (newgameButton.began) { 
				EraseData ();
				newgameButton.began = false;
			}
		}
	}
	void NewLevel ()
	{
		Application.LoadLevel ("farm");
	}
	void EraseData ()
	{
		// Starting values for a new game are level 1, 500 coins and no animals.
		PlayerPrefs.SetInt("MyLevel", 1);
		PlayerPrefs.SetInt("MyCoins", 500);
		PlayerPrefs.SetInt("MyChickenCount", 0);
		PlayerPrefs.SetInt("MyPigCount", 0);
		PlayerPrefs.SetInt("MyGoatCount", 0);
		PlayerPrefs.SetInt("MyCowCount", 0);
        string[] tombol = new string[]{"Ok"};
		AdManager.BuyConsume("Completed","Your previous data has been erased.",tombol,string.Empty); 
		AdManager.AddCallBack(new AdManager.CallBack(NewLevel));
	}
}
