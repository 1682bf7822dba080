/*
 * Forwards an image name to a native album function, but only in the iPhone player; elsewhere the
 * call does nothing.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UAlbumPlugin
{
	[DllImport("__Internal")]
	private static extern void _AddShareImageToOSAlbum(string imageName);
	
	public static void AddShareImageToOSAlbum(string imagename)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _AddShareImageToOSAlbum (imagename);
        }
	}
}
