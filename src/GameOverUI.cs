/*
 * Drives the game-over screen and its option sub-panel, each built twice as a Korean and an
 * English copy, with GameMgr.instance.language_korean choosing which copy every method touches. On
 * Start it may open the review prompt and starts a countdown that closes the continue offer.
 * Update watches GameMgr's rewarded-ad flags: when the ad finishes, it reloads the level with the
 * saved score, speed and enemy create time, and when the ad is closed early, it withdraws the
 * offer. The buttons load scenes, share, open the leaderboard or store pages, toggle sound and
 * start the ad-removal purchase. Switching between the two panels runs through animator triggers
 * followed by over_ui_disappear and option_ui_disappear, and most actions end in button_reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The Animator on this component's own GameObject drives the Korean game-over UI, while
/// eng_animator drives the English copy.
/// </summary>
public class GameOverUI : MonoBehaviour {

    // 광고 보기 완료시 조건들
    public  EnemyPool   enemy_pool;                 // Enemy 생성 타임 가져오기용
    public  Animator    eng_animator;               // 영어 UI 애니메이터
    /// <summary>
    /// Cleared only by play_continue, just before the level scene is reloaded.
    /// </summary>
    public  bool        watching_add;               // 광고 중인 게임오버UI 일때

    // 버튼들
    public  Button  retry;                          // 재도전 버튼
    public  Button  back_home;                      // 메인메뉴 버튼
    public  Button  tutorial;                       // 튜토리얼 버튼
    public  Button  review;                         // 리뷰 버튼
    public  Button  share;                          // 공유 버튼
    public  Button  rank;                           // 리더보드 버튼
    public  Button  sound;                          // 사운드 버튼
    public  Button  sound_off;                      // 사운드 오프 버튼
    public  Button  continue_;                      // 계속하기 버튼
    public  Button  inc;                            // 개인정보취급방침 버튼
    public  Button  ad_off_restore;                 // 광고 제거 버튼
    public  Button  option;                         // 옵션 버튼
    public  Button  retry_eng;                      // 재도전 버튼(ENG)
    public  Button  back_home_eng;                  // 메인메뉴 버튼(ENG)
    public  Button  tutorial_eng;                   // 튜토리얼 버튼(ENG)
    public  Button  review_eng;                     // 리뷰 버튼(ENG)
    public  Button  share_eng;                      // 공유 버튼(ENG)
    public  Button  rank_eng;                       // 리더보드 버튼(ENG)
    public  Button  sound_eng;                      // 사운드 버튼(ENG)
    public  Button  sound_off_eng;                  // 사운드 오프 버튼(ENG)
    public  Button  continue__eng;                  // 계속하기 버튼(ENG)
    public  Button  inc_eng;                        // 개인정보취급방침 버튼(ENG)
    public  Button  ad_off_restore_eng;             // 광고 제거 버튼(ENG)
    public  Button  option_eng;                     // 옵션 버튼(ENG)
    public  Button  back;                           // 뒤로가기 버튼
    
    /// <summary>
    /// Shown by over_ui_disappear together with the option panel, and hidden again by
    /// on_click_back.
    /// </summary>
    public  GameObject  back_second;        // 뒤로가기 버튼 보이게 하기용
    public  GameObject  game_over_panel;    // 게임오버 패널
    public  GameObject  option_panel;       // 옵션 패널
    public  GameObject  game_over_panel_eng;// 게임오버 패널(ENG)
    public  GameObject  option_panel_eng;   // 옵션 패널(ENG)
    public  GameObject  review_panel;       // 리뷰 메시지 패널
    /// <summary>
    /// When GameMgr reports no Google Play Games login, on_click_rank activates this object and
    /// asks its GPGSMgr component to sign in; otherwise that component shows the leaderboard.
    /// </summary>
    public  GameObject  GPGSMgr;            // 마스터 마인드

    /// <summary>
    /// Enabled whenever the continue offer is withdrawn, at the same moment the countdown text is
    /// hidden and the continue button is disabled.
    /// </summary>
    public  Image   continue_invisible_effect;      // continue_ 버튼 클리어시 버튼이 보이지 않게
    public  Image   continue_invisible_effect_eng;  // continue_ 버튼 클리어시 버튼이 보이지 않게(ENG)

    /// <summary>
    /// Filled by best_score from the current level's PlayerPrefs key; it is left unchanged when
    /// that key is missing.
    /// </summary>
    public  Text    best_score_disp;        // 베스트 점수
    public  Text    new_best_info;          // 새로운 기록 문구
    public  Text    continue_time_disp;     // 계속하기 텍스트
    public  Text    continue_time_disp_eng; // 계속하기 텍스트(ENG)
    
    /// <summary>
    /// Receives the level's scene name and the current score in on_click_share.
    /// </summary>
    public  ShareMgr    smgr;

    /// <summary>
    /// Drops by one on each tick of continue_time, and button_reset re-enables the continue button
    /// only while this is at least 1. With the default 10 and ticks of 0.95 s, the offer ends after
    /// about 9.5 seconds.
    /// </summary>
    public  int continue_time_value = 10;   // 계속하기 텍스트 초
    /// <summary>
    /// Set when the countdown reaches 0; after that, on_click_continue ignores clicks.
    /// </summary>
    private bool    continue_time_out;      // 시간 초과시
    /// <summary>
    /// Set when GameMgr reports the rewarded ad was closed early; like continue_time_out, it blocks
    /// further continue clicks.
    /// </summary>
    private bool    continue_add_close;     // 계속하기 광고가 중간에 꺼졌을때
    /// <summary>
    /// True from over_ui_disappear until on_click_back. While it is true, Escape closes the
    /// options, and Update greys out the ad-removal button once ADD_OFF exists.
    /// </summary>
    private bool    is_option;              // 옵션 실행시

    /// <summary>
    /// The review check runs first, so the review panel can open over the game-over screen. A
    /// nonzero GameMgr.continue_count means this game over follows a continue, because
    /// play_continue increments it. In that case no countdown starts, the counter goes back to 0
    /// and the continue controls are hidden.
    /// </summary>
    void Start() {
        review_recommend_check();   // 몇 번 이상 점수 갱신시 리뷰 띄우기
        if (GameMgr.instance.continue_count == 0) {     // 계속하기 한번도 안했으면
            StartCoroutine(continue_time());
        } else {
            GameMgr.instance.continue_count = 0;
            if (GameMgr.instance.language_korean) {
                continue_time_disp.enabled = false;
                continue_invisible_effect.enabled = true;
                continue_.enabled = false;
            } else {
                continue_time_disp_eng.enabled = false;
                continue_invisible_effect_eng.enabled = true;
                continue__eng.enabled = false;
            }
        }
    }

    void Update() {
        // The flag is left set here because the reloaded level reads it in its Start to restore
        // the saved values, and clears it there.
        if (GameMgr.instance.watching_add_complete) {       // 동영상 시청 완료
            play_continue(GameMgr.instance.level, GameMgr.instance.score, GameMgr.instance.speed, enemy_pool.create_time);   // 이어하기
        } else if (GameMgr.instance.watching_add_closed) {      // 동영상 시청 친창 강제로 닫았을때
            continue_add_close = true;
            GameMgr.instance.watching_add_closed = false;
            GameMgr.instance.continue_count = 0;
            if (GameMgr.instance.language_korean) {
                continue_time_disp.enabled = false;
                continue_invisible_effect.enabled = true;
                continue_.enabled = false;
            } else {
                continue_time_disp_eng.enabled = false;
                continue_invisible_effect_eng.enabled = true;
                continue__eng.enabled = false;
            }
        }

        // Escape acts only while the option panel is open; on the game-over panel itself it does
        // nothing.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (is_option) {
                on_click_back();    // 옵션에서는 on_click_back()
            }
        }
        // Checked every frame while the options are open, so the ad-removal button dims as soon as
        // the ADD_OFF key exists.
        if (is_option && PlayerPrefs.HasKey("ADD_OFF")) {        // 광고 제거 완료시
            add_off_button_disable();
        }
    }

    // 계속하기 코루틴
    private IEnumerator continue_time() {
        // Waits 0.95 seconds of scaled time per tick and writes the new value into the countdown
        // text for the current language. Example: starting from 10, the text reads 9 after about
        // 0.95 s and 0 after about 9.5 s. The loop has no exit, so it keeps running until this
        // component or its GameObject is destroyed, such as by a scene load.
        while (true) {
            yield return new WaitForSeconds(0.95f);
            --continue_time_value;
            (GameMgr.instance.language_korean ? continue_time_disp : continue_time_disp_eng).text = "" + continue_time_value;
            // Only the step that lands exactly on 0 sets the timeout and hides the continue
            // controls.
            if (continue_time_value == 0)
            {
                continue_time_out = true;
                if (GameMgr.instance.language_korean)
                {
                    continue_time_disp.enabled = false;
                    continue_invisible_effect.enabled = true;
                    continue_.enabled = false;
                }
                else
                {
                    continue_time_disp_eng.enabled = false;
                    continue_invisible_effect_eng.enabled = true;
                    continue__eng.enabled = false;
                }
            }
        }
    }

    // 버튼들 함수
    public void on_click_retry() {
        sound_click_play();

        // The game flags are cleared before the scene load so the reloaded level starts fresh.
        // With is_continue false, the new level counts as a new run rather than a resumed one.
        GameMgr.instance.game_over = false;
        GameMgr.instance.game_set = false;
        GameMgr.instance.is_continue = false;

        // Levels 1 to 4 map to the Normal, Hard, Hell and Impossible scenes. Any other level loads
        // nothing, but the resets below still run.
        if (GameMgr.instance.level == 1) {
            SceneManager.LoadScene("Normal");
        } else if (GameMgr.instance.level == 2) {
            SceneManager.LoadScene("Hard");
        } else if (GameMgr.instance.level == 3) {
            SceneManager.LoadScene("Hell");
        } else if (GameMgr.instance.level == 4) {
            SceneManager.LoadScene("Impossible");
        }

        // LoadScene completes on a later frame, so button_reset and speed_set still act on the
        // objects of the current scene.
        button_reset();
        
        GameMgr.instance.speed_set();       // 씬이동후 게임매니저 레퍼런스를 잃어버려서 초기화 해줘야함
    }

    // 메인메뉴 버튼
    public void on_click_back_home() {
        sound_click_play();

        // Level 0 and speed 0.1 reset the run, and title_ui is raised before the Title scene
        // loads, as NormalUI's Escape path also does.
        GameMgr.instance.level = 0;
        GameMgr.instance.speed = 0.1f;
        GameMgr.instance.game_over = false;
        GameMgr.instance.game_set = false;
        GameMgr.instance.title_ui = true;
        
        SceneManager.LoadScene("Title");
        button_reset();
    }

    // 튜토리얼 버튼
    public void on_click_tutorial() {
        sound_click_play();

        // Works like the home button but raises the tutorial flag; NormalUI.on_click_pause ignores
        // pause requests while that flag is set.
        GameMgr.instance.level = 0;
        GameMgr.instance.game_over = false;
        GameMgr.instance.game_set = false;
        GameMgr.instance.tutorial = true;

        SceneManager.LoadScene("Tutorial");
        button_reset();
    }

    // 공유
    public void on_click_share() {
        // Shares the level's scene name with the current score, and a level outside 1 to 4 shares
        // nothing. Unlike the other buttons, no click sound plays here.
        if (GameMgr.instance.level == 1) {
            smgr.shareText("Normal", GameMgr.instance.score);
        } else if (GameMgr.instance.level == 2) {
            smgr.shareText("Hard", GameMgr.instance.score);
        } else if (GameMgr.instance.level == 3) {
            smgr.shareText("Hell", GameMgr.instance.score);
        } else if (GameMgr.instance.level == 4) {
            smgr.shareText("Impossible", GameMgr.instance.score);
        }
        
        button_reset();
    }

    // 리뷰
    public void on_click_review() {
        sound_click_play();

        // Also called by review_recommend_check when Start finds enough best-score renewals.
        review_panel.SetActive(true);

        button_reset();
    }

    // 리뷰 패널 X버튼
    public void on_click_review_panel_exit() {
        sound_click_play();

        // The panel's core content is hidden at once, and the OnExit trigger plays its closing
        // animation instead of deactivating review_panel directly.
        review_panel.GetComponent<ReviewPanel>().review_pannel_core.SetActive(false);   
        review_panel.GetComponent<Animator>().SetTrigger("OnExit");

        button_reset();
    }

    // 리뷰 평가하기
    public void on_click_review_accept()
        {
        sound_click_play();

        // After opening the store review page, the prompt is closed through the exit handler,
        // which also plays a click and resets the buttons.
        Application.OpenURL("https://store.example/review");

        on_click_review_panel_exit();

        button_reset();
    }

    // 리더보드
    public void on_click_rank() {
        sound_click_play();

        // Without a login, the manager object is activated and click_rank is raised before SignIn
        // starts; with a login, the leaderboard is shown at once.
        if (!GameMgr.instance.gpgs_login) { // 구글 로그인 안되어있으면
            GPGSMgr.SetActive(true);
            GPGSMgr.GetComponent<GPGSMgr>().click_rank = true;
            GPGSMgr.GetComponent<GPGSMgr>().SignIn();
        } else {
            GPGSMgr.GetComponent<GPGSMgr>().show_leader_board();
        }

        button_reset();
    }

    // 사운드
    public void on_click_sound() {
        // Muting destroys every object tagged Sfx or BGM rather than pausing them.
        // GameMgr.sound_off records the muted state, and over_ui_disappear reads it to show the
        // matching toggle the next time the options open.
        sound_click_play();

        // 사운드 끄기
        GameObject[] SFX = GameObject.FindGameObjectsWithTag("Sfx");
        foreach (GameObject obj in SFX) {
            Destroy(obj, 0f);
        }

        GameObject[] BGM = GameObject.FindGameObjectsWithTag("BGM");
        foreach (GameObject obj in BGM) {
            Destroy(obj, 0f);
        }
        GameMgr.instance.sound_off = true;

        button_reset();

        if (GameMgr.instance.language_korean) {
            sound.gameObject.SetActive(false);
            sound_off.gameObject.SetActive(true);
        } else {
            sound_eng.gameObject.SetActive(false);
            sound_off_eng.gameObject.SetActive(true);
        }
    }

    // 사운드
    public void on_click_sound_on() {
        // These clicks go through play_sound_off_click rather than play_sfx, and they are issued
        // while GameMgr.sound_off is still true.
        SoundMgr.instance.play_sound_off_click(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sound_off_click(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sound_off_click(transform.position, SoundMgr.instance.click_sfx);

        // 사운드 켜기
        sound_click_play();
        // Only the flag is cleared; this method does not recreate the BGM objects that muting
        // destroyed.
        GameMgr.instance.sound_off = false;

        button_reset();

        if (GameMgr.instance.language_korean) {
            sound.gameObject.SetActive(true);
            sound_off.gameObject.SetActive(false);
        } else {
            sound_eng.gameObject.SetActive(true);
            sound_off_eng.gameObject.SetActive(false);
        }
    }

    // 옵션
    public void on_click_option() {
        // Only the exit animation starts here; the actual panel swap is left to over_ui_disappear.
        sound_click_play();
        button_reset();
        
        if (GameMgr.instance.language_korean) {
            gameObject.GetComponent<Animator>().SetTrigger("IsExit");
        } else {
            eng_animator.SetTrigger("IsExit");      // 영어 게임오버 UI 애니메이터
        }
        // The main buttons are disabled after button_reset re-enabled them, so they cannot be
        // clicked while the exit animation plays. The button_reset in option_ui_disappear turns
        // them back on.
        if (GameMgr.instance.language_korean) {
            retry.enabled = false;
            back_home.enabled = false;
            share.enabled = false;
            continue_.enabled = false;
            option.enabled = false;
        } else {
            retry_eng.enabled = false;
            back_home_eng.enabled = false;
            share_eng.enabled = false;
            continue__eng.enabled = false;
            option_eng.enabled = false;
        }
    }

    // 게임오버,옵션 UI 이동
    public void over_ui_disappear() {
        // Setting this lets Escape close the options and turns on the ad-off check in Update.
        is_option = true;

        button_reset();

        if (GameMgr.instance.language_korean) {
            game_over_panel.SetActive(false);
        } else {
            game_over_panel_eng.SetActive(false);
        }
        if (GameMgr.instance.language_korean) {
            option_panel.SetActive(true);
            option_panel.GetComponent<Animator>().SetTrigger("IsActive");
        } else {
            option_panel_eng.SetActive(true);
            option_panel_eng.GetComponent<Animator>().SetTrigger("IsActive");
        }
        back_second.SetActive(true);

        // Only the muted case is adjusted: the sound-off toggle replaces the sound toggle.
        if (GameMgr.instance.sound_off) {
            if (GameMgr.instance.language_korean) {
                sound.gameObject.SetActive(false);
                sound_off.gameObject.SetActive(true);
            } else {
                sound_eng.gameObject.SetActive(false);
                sound_off_eng.gameObject.SetActive(true);
            }
        }
    }

    // 옵션창 꺼짐
    public void on_click_back() {
        // Mirrors on_click_option. The option panel's IsExit trigger plays, and
        // OptionPanel.anim_event_over then calls option_ui_disappear to bring the game-over panel
        // back.
        is_option = false;

        sound_click_play();

        back_second.SetActive(false);

        if (GameMgr.instance.language_korean) {
            option_panel.GetComponent<Animator>().SetTrigger("IsExit");
        } else {
            option_panel_eng.GetComponent<Animator>().SetTrigger("IsExit");
        }
        // The option buttons stay disabled until that swap, where the button_reset in
        // option_ui_disappear re-enables them. The back button is shared, so both branches disable
        // it.
        if (GameMgr.instance.language_korean) {
            review.enabled = false;
            rank.enabled = false;
            tutorial.enabled = false;
            sound.enabled = false;
            sound_off.enabled = false;
            ad_off_restore.enabled = false;
            inc.enabled = false;
            back.enabled = false;
        } else {
            review_eng.enabled = false;
            rank_eng.enabled = false;
            tutorial_eng.enabled = false;
            sound_eng.enabled = false;
            sound_off_eng.enabled = false;
            ad_off_restore_eng.enabled = false;
            inc_eng.enabled = false;
            back.enabled = false;
        }
    }

    // 옵션UI -> 게임오버UI
    public void option_ui_disappear() {
        button_reset();

        if (GameMgr.instance.language_korean) {
            option_panel.SetActive(false);
        } else {
            option_panel_eng.SetActive(false);
        }
        if (GameMgr.instance.language_korean) {
            game_over_panel.SetActive(true);
        } else {
            game_over_panel_eng.SetActive(true);
        }
        // The game-over panel replays its entry animation through IsActive on the animator for the
        // current language.
        if (GameMgr.instance.language_korean) {
            gameObject.GetComponent<Animator>().SetTrigger("IsActive");
        } else {
            eng_animator.SetTrigger("IsActive");        // 영어 게임오버 UI 애니메이터
        }
    }

    // 광고보고 이어하기
    public void on_click_continue() {
        // Clicks are ignored once the countdown has run out or an ad was closed early. add_play
        // also skips the ad when GameMgr.is_continue is already set.
        if (!continue_time_out && !continue_add_close) {
            sound_click_play();

            add_play();

            button_reset();
        }
    }

    // 광고 제거 구입
    public void on_click_ad_off_restore() {
        sound_click_play();
        
        // The purchase manager is looked up by the object name IapMgr on every click.
        GameObject.Find("IapMgr").GetComponent<IAPManager>().buyProduct();

        // 구입 팝업 띄웠다 사라지면 버튼 다시 나타나게
        if (GameMgr.instance.language_korean) {
            ad_off_restore.enabled = false;
            ad_off_restore.enabled = true;
        } else {
            ad_off_restore_eng.enabled = false;
            ad_off_restore_eng.enabled = true;
        }
    }

    // 개인정보취급방침
    public void on_click_inc() {
        sound_click_play();

        // The terms document is chosen by the current language.
        if (GameMgr.instance.language_korean) {
            Application.OpenURL("http://203.0.113.10:8080/app/resources/pdf/Terms_KR.pdf");
        } else {
            Application.OpenURL("http://203.0.113.10:8080/app/resources/pdf/Terms_EN.pdf");
        }
        button_reset();
    }

    // 베스트 점수 
        public void best_score() {
            // Each level reads its own "<Scene> Best" key. When that key is missing, or the level
            // is outside 1 to 4, the text keeps its previous value.
            if (GameMgr.instance.level == 1) {
                if (PlayerPrefs.HasKey("Normal Best")) {
                    best_score_disp.text = "" + PlayerPrefs.GetInt("Normal Best");
                }
            }
            if (GameMgr.instance.level == 2) {
                if (PlayerPrefs.HasKey("Hard Best")) {
                    best_score_disp.text = "" + PlayerPrefs.GetInt("Hard Best");
                }
            }
            if (GameMgr.instance.level == 3) {
                if (PlayerPrefs.HasKey("Hell Best")) {
                    best_score_disp.text = "" + PlayerPrefs.GetInt("Hell Best");
                }
            }
            if (GameMgr.instance.level == 4) {
                if (PlayerPrefs.HasKey("Impossible Best")) {
                    best_score_disp.text = "" + PlayerPrefs.GetInt("Impossible Best");
                }
            }
        }

        // 중복터치 방지 체크용
        private void button_reset() {
            // Turning each button off and on again is the double-tap guard, but two buttons are
            // handled differently. The continue button stays disabled unless the countdown is
            // still at 1 or more and GameMgr.continue_count is 0. The ad-off button is only ever
            // switched on here, and only while ADD_OFF is absent. Example: with
            // continue_time_value at 4 and continue_count at 0, continue_ stays clickable; once
            // the countdown reaches 0, it stays disabled.
            if (GameMgr.instance.language_korean) {
                back_home.enabled = false;
                back_home.enabled = true;
                retry.enabled = false;
                retry.enabled = true;
                share.enabled = false;
                share.enabled = true;
                tutorial.enabled = false;
                tutorial.enabled = true;
                rank.enabled = false;
                rank.enabled = true;
                review.enabled = false;
                review.enabled = true;
                sound.enabled = false;
                sound.enabled = true;
                sound_off.enabled = false;
                sound_off.enabled = true;
                inc.enabled = false;
                inc.enabled = true;
                if (!PlayerPrefs.HasKey("ADD_OFF")) {
                    ad_off_restore.enabled = true;
                }
                continue_.enabled = false;
                if (continue_time_value >= 1 && GameMgr.instance.continue_count == 0) {
                    continue_.enabled = true;
                }
                option.enabled = false;
                option.enabled = true;
            } else {
                back_home_eng.enabled = false;
                back_home_eng.enabled = true;
                retry_eng.enabled = false;
                retry_eng.enabled = true;
                share_eng.enabled = false;
                share_eng.enabled = true;
                tutorial_eng.enabled = false;
                tutorial_eng.enabled = true;
                rank_eng.enabled = false;
                rank_eng.enabled = true;
                review_eng.enabled = false;
                review_eng.enabled = true;
                sound_eng.enabled = false;
                sound_eng.enabled = true;
                sound_off_eng.enabled = false;
                sound_off_eng.enabled = true;
                inc_eng.enabled = false;
                inc_eng.enabled = true;
                if (!PlayerPrefs.HasKey("ADD_OFF")) {
                    ad_off_restore_eng.enabled = true;
                }
                continue__eng.enabled = false;
                if (continue_time_value >= 1 && GameMgr.instance.continue_count == 0) {
                    continue__eng.enabled = true;
                }
                option_eng.enabled = false;
                option_eng.enabled = true;
            }

            // The back button is shared by both languages, so it is reset outside the language
            // branch.
            back.enabled = false;
            back.enabled = true;
        }

        // 리뷰 추천
        private void review_recommend_check() {
            // Runs only while the Review Recommend key is missing. The first level, checked in the
            // order Normal, Hard, Hell, Impossible, whose Best Renewal Count has reached 3 stores
            // that key and opens the review panel. This automatic prompt therefore shows once
            // until the key is deleted. Example: with Normal at 2 and Hard at 3, the panel opens
            // through the Hard branch.
            if (!PlayerPrefs.HasKey("Review Recommend")) {
                if (PlayerPrefs.HasKey("Best Renewal Count Normal") && PlayerPrefs.GetInt("Best Renewal Count Normal") >= 3) {
                    PlayerPrefs.SetString("Review Recommend", "WATING_FEEDBACK");
                    on_click_review();
                } else if (PlayerPrefs.HasKey("Best Renewal Count Hard") && PlayerPrefs.GetInt("Best Renewal Count Hard") >= 3) {
                    PlayerPrefs.SetString("Review Recommend", "WATING_FEEDBACK");
                    on_click_review();
                } else if (PlayerPrefs.HasKey("Best Renewal Count Hell") && PlayerPrefs.GetInt("Best Renewal Count Hell") >= 3) {
                    PlayerPrefs.SetString("Review Recommend", "WATING_FEEDBACK");
                    on_click_review();
                } else if (PlayerPrefs.HasKey("Best Renewal Count Impossible") && PlayerPrefs.GetInt("Best Renewal Count Impossible") >= 3) {
                    PlayerPrefs.SetString("Review Recommend", "WATING_FEEDBACK");
                    on_click_review();
                }
            }
        }
    
    // 이펙트 소리 재생
    private void sound_click_play() {
        // Each call plays click_sfx three times at this object's position through
        // SoundMgr.play_sfx.
        SoundMgr.instance.play_sfx(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sfx(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sfx(transform.position, SoundMgr.instance.click_sfx);
    }

    // 광고 플레이
    private void add_play() {
        // The reloaded level sets is_continue after a continue, and retry clears it, so a run that
        // has already continued does not show the ad again.
        if (!GameMgr.instance.is_continue) {        // 이어하기 광고 중복 호출 방지
            GameObject.Find("AdMobMgr").GetComponent<Admob>().ShowRewardBasedVideo();
        }
    }

    // 이어하기 플레이
    private void play_continue(int level, long score, float speed, float create_time) {
        // The score and speed arguments are saved into GameMgr, while the create time is read from
        // enemy_pool directly. The reloaded level's UI restores all three in its Start and then
        // zeroes the saved copies. continue_count is incremented so the next game over skips the
        // offer.
        watching_add = false;
        GameMgr.instance.save_score = score;
        GameMgr.instance.save_speed = speed;
        GameMgr.instance.save_create_time = enemy_pool.create_time;
        GameMgr.instance.game_set = false;
        GameMgr.instance.game_over = false;
        GameMgr.instance.continue_count++;
        // As with retry, levels 1 to 4 choose the scene, and the level value itself is left
        // unchanged.
        if (level == 1) {
            SceneManager.LoadScene("Normal");
        } else if (level == 2) {
            SceneManager.LoadScene("Hard");
        } else if (level == 3) {
            SceneManager.LoadScene("Hell");
        } else if (level == 4) {
            SceneManager.LoadScene("Impossible");
        }
    }

    // 광고 제거 구입시 광고제거 UI 비활성
    private void add_off_button_disable() {
        // The button is dimmed to half opacity instantly, ignoring timeScale; it also stops
        // catching raycasts and is disabled. Update repeats this every frame while the options are
        // open once ADD_OFF exists.
        if (GameMgr.instance.language_korean) {
            ad_off_restore.gameObject.GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, true);
            ad_off_restore.gameObject.GetComponent<Image>().raycastTarget = false;
            ad_off_restore.enabled = false;
        } else {
            ad_off_restore_eng.gameObject.GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, true);
            ad_off_restore_eng.gameObject.GetComponent<Image>().raycastTarget = false;
            ad_off_restore_eng.enabled = false;
        }
    }
}
