/*
 * Static wrappers over native ad functions. Each public method calls its native counterpart only
 * when running as the iPhone player, so on every other platform, the editor included, the imported
 * symbols are never called.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UADSystemPlugin : MonoBehaviour {

    /// <summary>
    /// __Internal binds to symbols linked statically into the iOS app rather than to a separate
    /// library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _ShowBannerAD();

    [DllImport("__Internal")]
    private static extern void _PrepareFullAD();

    [DllImport("__Internal")]
    private static extern void _DisShowBannerAD();

    [DllImport("__Internal")]
    private static extern void _ShowFullAD();

    [DllImport("__Internal")]
    private static extern void _RemoveAllAD();

    public static void PrepareFullAD() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _PrepareFullAD();
        }
    }

    public static void ShowBannerAD() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _ShowBannerAD();
        }
    }

    public static void ShowFullAD() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _ShowFullAD();
        }
    }

    public static void DisShowBannerAD() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _DisShowBannerAD();
        }
    }

    public static void RemoveAllAD() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _RemoveAllAD();
        }
    }
}
