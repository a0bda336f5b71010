/*
 * Static wrappers that ask the Android activity to show an alert; the two callback forms differ
 * only in the boolean, false for showAlert and true for showAlertYesNo, with the receiver's name
 * forwarded last.
 */
using UnityEngine;

public class AlertDialog : MonoBehaviour {
	
	public static void showAlert(string msg)
	{
		AndroidManager.AndroidCall("showAlert", msg);
	}
	
	public static void showAlert(string msg, string callbackRecieveObj)
	{
		AndroidManager.AndroidCall("showAlertWithCallback", string.Empty, msg, false, callbackRecieveObj);
	}
	
	public static void showAlertYesNo(string msg, string callbackRecieveObj)
	{
		AndroidManager.AndroidCall("showAlertWithCallback", string.Empty, msg, true, callbackRecieveObj);
	}
}
