using UnityEngine;

/// <summary>
/// Shows the rewarded video of a continue; GameOverUI polls the result in GameMgr.
/// </summary>
public class Admob : MonoBehaviour {

    private bool    rewarded;       // 보상 받음

    public void ShowRewardBasedVideo() {
        rewarded = false;
        RewardedVideo.show(() => {
            rewarded = true;
            GameMgr.instance.watching_add_complete = true;     // 동영상 시청 완료
        }, () => {
            if (!rewarded) {
                GameMgr.instance.watching_add_closed = true;   // 보상 전에 닫음
            }
        });
    }
}
