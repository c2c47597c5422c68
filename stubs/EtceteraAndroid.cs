// Stand-in for the Android native alert dialog plug-in: it prints the alert and keeps it open until the
// player presses one of its buttons, then raises alertButtonClickedEvent with that button's label.
using System;

public class EtceteraAndroid
{
	internal static string[] open;

	public static void showAlert(string title, string message, params string[] buttons)
	{
		open = buttons;
		Console.WriteLine("alert " + title + ": " + message + " [" + string.Join("|", buttons) + "]");
	}
}

public class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;

	/// <summary>Presses a button of the open alert (the player's call): closes it and raises the event.</summary>
	public static void Press(string label)
	{
		if (EtceteraAndroid.open == null || Array.IndexOf(EtceteraAndroid.open, label) < 0)
		{
			Console.WriteLine(EtceteraAndroid.open == null ? "no alert is open" : "the alert has no button " + label);
			return;
		}
		EtceteraAndroid.open = null;
		alertButtonClickedEvent?.Invoke(label);
	}
}
