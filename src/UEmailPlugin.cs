/*
 * Forwards a message, either alone or with an image path, to native email functions linked through
 * __Internal. Both calls run only in the iPhone player and do nothing on other platforms.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UEmailPlugin
{
	[DllImport("__Internal")]
	private static extern void _EmailGameMessage(string mes);

	[DllImport("__Internal")]
	private static extern void _EmailGameMessageWithImage(string mes,string imagepath);

	public static void EmailGameMessage(string mes)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _EmailGameMessage (mes);
        }
	}

	public static void EmailGameMessageWithImage(string mes,string imagepath)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _EmailGameMessageWithImage(mes,imagepath);
        }
	}

}
