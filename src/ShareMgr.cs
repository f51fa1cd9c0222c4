using UnityEngine;

/// <summary>
/// Hands the device's share sheet a line with the level and the score.
/// </summary>
public class ShareMgr : MonoBehaviour {

    public void shareText(string mode, long score) {
        ShareSheet.share("I scored " + score + " in " + mode + " mode!");
    }
}
