/*
 * Forwards a score with its leaderboard ID, or a request to show that leaderboard, to native
 * functions. Both are skipped unless running as the iPhone player.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UGCPlugin {

    [DllImport("__Internal")]
    private static extern void _SubmitScore(string gid, int score);

    [DllImport("__Internal")]
    private static extern void _ShowLeaderBoard(string gid);

    public static void SubmitScore(string gid, int score) {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _SubmitScore(gid, score);
        }
    }

    public static void ShowLeaderBoard(string gid) {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            _ShowLeaderBoard(gid);
        }
    }
}
