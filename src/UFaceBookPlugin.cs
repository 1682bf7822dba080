/*
 * Forwards a text message or an image path to native Facebook sharing functions. The calls reach
 * native code only in the iPhone player and return without effect elsewhere.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UFaceBookPlugin
{
	[DllImport("__Internal")]
	private static extern void _SendMessage2Facebook(string mes);

	[DllImport("__Internal")]
	private static extern void _AddShareImageToFacebook(string sharePNGName);

	
	public static void SendMessage2Facebook(string mes)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _SendMessage2Facebook(mes);
        }
	}

	public static void ShareImageToFacebook(string pngpath)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _AddShareImageToFacebook(pngpath);
        }
	}

}
