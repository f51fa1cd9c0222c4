using UnityEngine;

/// <summary>
/// Signs the player in to the game services and opens the leaderboard, at once when the sign-in
/// came from the leaderboard button.
/// </summary>
public class GPGSMgr : MonoBehaviour {

    public  bool    click_rank;     // 리더보드 버튼으로 로그인

    public void SignIn() {
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                GameMgr.instance.gpgs_login = true;
                if (click_rank) {
                    click_rank = false;
                    show_leader_board();
                }
            }
        });
    }

    public void show_leader_board() {
        Social.ShowLeaderboardUI();
    }
}
