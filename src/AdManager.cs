using UnityEngine;

/// <summary>
/// Shows the native alert dialogs: the exit confirm and the game's notices. A button that is neither
/// Yes nor No runs the callback stored with AddCallBack, once.
/// </summary>
public class AdManager {
	public delegate void CallBack ();
	// True while the exit confirm is open.
	public static bool Esc = false;
	private static CallBack callBack = null;
	/// <summary>
	/// Called on every Escape. Only Android offers a confirm (its caller opens it); elsewhere Escape quits.
	/// </summary>
	public static void exit () {
		if (Application.platform != RuntimePlatform.Android)
			Application.Quit ();
	}
	public static void BuyConsume (string title, string message, string[] buttons, string item) {
		if (buttons.Length > 1)
			EtceteraAndroid.showAlert (title, message, buttons[0], buttons[1]);
		else
			EtceteraAndroid.showAlert (title, message, buttons[0]);
	}
	public static void AddCallBack (CallBack newCallBack) {
		callBack = newCallBack;
	}
	/// <summary>
	/// Takes the label of the alert button that was pressed: Yes quits, No closes the exit confirm and
	/// resumes the game, any other runs the stored callback once.
	/// </summary>
	public static void ExitEvent (string label) {
		if (label == "Yes") {
			Application.Quit ();
		} else if (label == "No") {
			Esc = false;
			Time.timeScale = 1;
		} else if (callBack != null) {
			CallBack run = callBack;
			callBack = null;
			run ();
		}
	}
}
