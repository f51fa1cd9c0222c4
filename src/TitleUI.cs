/*
 * Runs the title screen. It shows the Korean or English copy of the widgets by system language,
 * keeps the menu behind a one-time agreement stored in PlayerPrefs, shows saved best scores and
 * clears GameMgr's per-run fields. Difficulty buttons set GameMgr.level and load a scene, or load
 * the Tutorial scene while first_login is true. The option screen opens in steps: on_click_option
 * plays the title exit animation, TitlePanel.anim_event then calls title_ui_disappear to swap
 * panels, and on_click_back with option_ui_disappear reverses it. Most handlers end with
 * button_reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleUI : MonoBehaviour {
    /// <summary>
    /// True only between title_ui_disappear and on_click_back, while the option panel is up; Update
    /// uses it to route Escape and to grey out the ad-off button.
    /// </summary>
    private bool is_option;
    // 버튼 채우기
    //-------------------------------------
    public Button normal;
    public Button hard;
    public Button hell;
    public Button impossible;
    public Button review;
    public Button rank;
    public Button sound;
    public Button sound_state_off;
    public Button tutorial;
    public Button inc;
    public Button ad_off_restore;
    public Button option;
    //-------------------------------------
    public Button normal_eng;
    public Button hard_eng;
    public Button hell_eng;
    public Button impossible_eng;
    public Button review_eng;
    public Button rank_eng;
    public Button sound_eng;
    public Button sound_state_off_eng;
    public Button tutorial_eng;
    public Button inc_eng;
    public Button ad_off_restore_eng;
    public Button option_eng;
    //-------------------------------------
    public Button back;
    public GameObject ui_korean;
    public GameObject ui_english;
    public GameObject back_second;
    public GameObject review_panel;
    /// <summary>
    /// Scene object carrying a GPGSMgr component; Start activates it, and on_click_rank drives
    /// sign-in through it.
    /// </summary>
    public GameObject GPGSMgr;
    public GameObject inc_disp;
    public GameObject title_ui;
    public GameObject option_ui;
    //----------------------------------------
    public GameObject inc_disp_eng;
    public GameObject title_ui_eng;
    public GameObject option_ui_eng;
    //-----------------------------------------
    public Text normal_best_score;
    public Text hard_best_score;
    public Text hell_best;
    public Text impossible_best;
    //-----------------------------------------
    public Text normal_best_score_eng;
    public Text hard_best_score_eng;
    public Text hell_best_eng;
    public Text impossible_best_eng;
    void Awake()
    {
        // language_check must run first, because agree_check and every later branch read
        // GameMgr.language_korean, which it sets.
        language_check(); // 게임 언어 세팅
        agree_check(); // 동의파트 체크
        // The presence of ADD_OFF alone marks the ad-removal purchase; its stored value is never
        // read here.
        if(PlayerPrefs.HasKey("ADD_OFF"))
        {
            GameMgr.instance.purchase_add_off = true;
        }
    }
    void Start ()
    {
        // Coming back to the title starts a fresh run, so the continue count and the saved score,
        // speed and create time are zeroed below.
        GameMgr.instance.continue_count = 0;
        SoundMgr.instance.play_virtual(transform.position, SoundMgr.instance.click_sfx);
        GPGSMgr.SetActive(true);
        SoundMgr.instance.play_bgm();
        // This only sets mobile_platform to true; on other platforms it is left as it was.
        if (Application.platform == RuntimePlatform.Android)
        {
            GameMgr.instance.mobile_platform = true;
        }
        // TutoUI writes the Not First key when the tutorial is finished; once it is present,
        // difficulty buttons skip the tutorial.
        if (PlayerPrefs.HasKey("Not First"))
        {
            GameMgr.instance.first_login = false;
        }
        if (PlayerPrefs.HasKey("Normal Best"))
        {
            // Only the label in the active language is filled, because the other set is inactive.
            // Example: a stored Normal Best of 42 shows as the text 42.
            if (GameMgr.instance.language_korean)
            {
                normal_best_score.text = "" + PlayerPrefs.GetInt("Normal Best");
            }
            else
            {
                normal_best_score_eng.text = "" + PlayerPrefs.GetInt("Normal Best");
            }
            
        }
        if (PlayerPrefs.HasKey("Hard Best"))
        {
            if (GameMgr.instance.language_korean)
            {
                hard_best_score.text = "" + PlayerPrefs.GetInt("Hard Best");
            }
            else
            {
                hard_best_score_eng.text = "" + PlayerPrefs.GetInt("Hard Best");
            }
        }
        if (PlayerPrefs.HasKey("Hell Best"))
        {
            if (GameMgr.instance.language_korean)
            {
                hell_best.text = "" + PlayerPrefs.GetInt("Hell Best");
            }
            else
            {
                hell_best_eng.text = "" + PlayerPrefs.GetInt("Hell Best");
            }
        }
        if (PlayerPrefs.HasKey("Impossible Best"))
        {
            if (GameMgr.instance.language_korean)
            {
                impossible_best.text = "" + PlayerPrefs.GetInt("Impossible Best");
            }
            else
            {
                impossible_best_eng.text = "" + PlayerPrefs.GetInt("Impossible Best");
            }
        }
        GameMgr.instance.title_ui = true;
        GameMgr.instance.watching_add_complete = false;
        // 기본점수, 속도, 생성 시간 리셋
        GameMgr.instance.is_continue = false;
        GameMgr.instance.save_score = 0;
        GameMgr.instance.save_speed = 0f;
        GameMgr.instance.save_create_time = 0f;
    }
    void Update ()
    {
        // Android's back button arrives as Escape: on the option panel it acts like the back
        // button, and anywhere else it quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (is_option)
            {
                on_click_back();
            }
            else
            {
                Application.Quit();
            }
        }
        // Polled every frame while the option panel is open, so a purchase that completes there
        // greys out the ad-off button without reopening the panel.
        if (is_option)
        {
            if (PlayerPrefs.HasKey("ADD_OFF"))
            {
                add_off_button_disable();
            }
        }
    }
    // 버튼 이벤트
    // -----------------------------------------
    public void on_click_terms()
    {
        // Opens the terms document for the active language through Application.OpenURL, then
        // clears the button states.
        sound_click_play();
        
        if (GameMgr.instance.language_korean)
        {
            Application.OpenURL("http://203.0.113.10:8080/game/resources/pdf/Terms_KR.pdf");
        }
        else
        {
            Application.OpenURL("http://203.0.113.10:8080/game/resources/pdf/Terms_EN.pdf");
        }
        button_reset();
    }
    public void on_click_pp()
    {
        sound_click_play();

        if (GameMgr.instance.language_korean)
        {
            Application.OpenURL("http://203.0.113.10:8080/game/resources/pdf/Policy_KR.pdf");
        }
        else
        {
            Application.OpenURL("http://203.0.113.10:8080/game/resources/pdf/Policy_EN.pdf");
        }
        button_reset();
    }
    public void on_click_agree()
    {
        sound_click_play();
        // Hides the agreement panel, shows the title menu and stores AGREE so agree_check skips
        // the panel on later launches.
        if (GameMgr.instance.language_korean)
        {
            inc_disp.SetActive(false);
            title_ui.SetActive(true);
        }
        else
        {
            inc_disp_eng.SetActive(false);
            title_ui_eng.SetActive(true);
        }
        PlayerPrefs.SetString("AGREE", "AGREE");
        button_reset();
    }
    public void on_click_normal()
    {
        sound_click_play();
        //튜토리얼 한번도 안했으면 튜토리얼 보내주기
        if (GameMgr.instance.first_login == false)
        {
            // SceneManager.LoadScene only switches scenes on the next frame, so the GameMgr calls
            // after it still run first, and the Normal scene starts with level, best score and
            // speed already set.
            GameMgr.instance.level = 1; // normal = 1, hard = 2, hell = 3, impossible = 4
            SceneManager.LoadScene("Normal");
            GameMgr.instance.title_ui = false;
            GameMgr.instance.best_score_set();
            button_reset();
            GameMgr.instance.speed_set();
        }
        else
        {
            // While first_login is true, any difficulty goes to the Tutorial instead, and level is
            // left as it was.
            GameMgr.instance.tutorial = true;
            GameMgr.instance.title_ui = false;
            SceneManager.LoadScene("Tutorial");
            button_reset();
        }
    }
    public void on_click_hard()
    {
        sound_click_play();
        // Same flow as on_click_normal, with level 2 and the Hard scene.
        if (GameMgr.instance.first_login == false)
        {
            GameMgr.instance.level = 2; // normal = 1, hard = 2, hell = 3, impossible = 4
            SceneManager.LoadScene("Hard");
            GameMgr.instance.title_ui = false;
            GameMgr.instance.best_score_set();
            button_reset();
            GameMgr.instance.speed_set();
        }
        else
        {
            GameMgr.instance.tutorial = true;
            GameMgr.instance.title_ui = false;
            SceneManager.LoadScene("Tutorial");
            button_reset();
        }
    }
    public void on_click_hell()
    {
        sound_click_play();
        // Same flow, with level 3 and the Hell scene.
        if (GameMgr.instance.first_login == false)
        {
            GameMgr.instance.level = 3; // normal = 1, hard = 2, hell = 3, impossible = 4
            SceneManager.LoadScene("Hell");
            GameMgr.instance.title_ui = false;
            GameMgr.instance.best_score_set();
            button_reset();
            GameMgr.instance.speed_set();
        }
        else
        {
            GameMgr.instance.tutorial = true;
            GameMgr.instance.title_ui = false;
            SceneManager.LoadScene("Tutorial");
            button_reset();
        }
    }
    public void on_click_impossible()
    {
        sound_click_play();
        // Same flow, with level 4 and the Impossible scene.
        if (GameMgr.instance.first_login == false)
        {
            GameMgr.instance.level = 4; // normal = 1, hard = 2, hell = 3, impossible = 4
            SceneManager.LoadScene("Impossible");
            GameMgr.instance.title_ui = false;
            GameMgr.instance.best_score_set();
            button_reset();
            GameMgr.instance.speed_set();
        }
        else
        {
            GameMgr.instance.tutorial = true;
            GameMgr.instance.title_ui = false;
            SceneManager.LoadScene("Tutorial");
            button_reset();
        }
    }
    public void on_click_review()
    {
        sound_click_play();
        review_panel.SetActive(true);
        button_reset();
    }
    public void on_click_review_panel_exit()
    {
        sound_click_play();
        // Only the inner core is hidden here; the outer panel object stays active until something
        // calls ReviewPanel.core_off.
        review_panel.GetComponent<ReviewPanel>().review_pannel_core.SetActive(false);
        review_panel.GetComponent<Animator>().SetTrigger("OnExit");
        button_reset();
    }
    public void on_click_review_accept()
    {
        sound_click_play();
        // Opens the review page through Application.OpenURL; the review panel stays open.
        Application.OpenURL("http://review-link.example/app");
        button_reset();
    }
    public void on_click_tutorial()
    {
        sound_click_play();
        // The tutorial button goes to Tutorial whether or not first_login is set, and it records
        // level 0.
        GameMgr.instance.level = 0; // normal = 1, hard = 2, hell = 3, impossible = 4, tutorial = 0
        GameMgr.instance.tutorial = true;
        GameMgr.instance.title_ui = false;
        SceneManager.LoadScene("Tutorial");
        button_reset();
    }
    public void on_click_rank()
    {
        sound_click_play();
        // When gpgs_login is false, this signs in instead, setting click_rank on the GPGSMgr
        // component before SignIn; otherwise the leaderboard opens directly.
        if (!GameMgr.instance.gpgs_login)
        {
            GPGSMgr.SetActive(true);
            GPGSMgr.GetComponent<GPGSMgr>().click_rank = true;
            GPGSMgr.GetComponent<GPGSMgr>().SignIn();
        }
        else
        {
            GPGSMgr.GetComponent<GPGSMgr>().show_leader_board();
        }
        
        button_reset();
    }
    public void on_click_sound_off()
    {
        // Plays the click through play_sound_off_click instead of play_sfx, then deletes every
        // object tagged Sfx.
        SoundMgr.instance.play_sound_off_click(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sound_off_click(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sound_off_click(transform.position, SoundMgr.instance.click_sfx);
        GameObject[] sfx_list = GameObject.FindGameObjectsWithTag("Sfx");
        foreach (GameObject sfx in sfx_list)
        {
            Destroy(sfx, 0f);
        }
        // Every BGM-tagged object is deactivated, not destroyed; bgm_backup ends up holding the
        // last one found, and on_click_sound_on reactivates only that object.
        GameObject[] backup_bgm = GameObject.FindGameObjectsWithTag("BGM");
        foreach (GameObject b in backup_bgm)
        {
            GameMgr.instance.bgm_backup = b;
            b.SetActive(false);
        }
        // sound_off is kept on GameMgr, so title_ui_disappear can show the matching sound button
        // when the option panel reopens.
        GameMgr.instance.sound_off = true;
        button_reset();
        if (GameMgr.instance.language_korean)
        {
            sound.gameObject.SetActive(false);
            sound_state_off.gameObject.SetActive(true);
        }
        else
        {
            sound_eng.gameObject.SetActive(false);
            sound_state_off_eng.gameObject.SetActive(true);
        }
    }
    public void on_click_sound_on()
    {
        if (GameMgr.instance.bgm_backup != null)
        {
            GameMgr.instance.bgm_backup.SetActive(true);
        }
        GameMgr.instance.sound_off = false;
        button_reset();
        if (GameMgr.instance.language_korean)
        {
            sound.gameObject.SetActive(true);
            sound_state_off.gameObject.SetActive(false);
        }
        else
        {
            sound_eng.gameObject.SetActive(true);
            sound_state_off_eng.gameObject.SetActive(false);
        }
    }
    public void on_click_ad_off_restore()
    {
        sound_click_play();
        // Starts the ad-removal purchase through the IAPManager on the object named IapMgr; the
        // button is greyed out by Update's ADD_OFF poll, not by this method.
        GameObject.Find("IapMgr").GetComponent<IAPManager>().buyProduct();
        if (GameMgr.instance.language_korean)
        {
            // Toggling enabled off and on clears the pressed visual, as button_reset does for the
            // other buttons.
            ad_off_restore.enabled = false;
            ad_off_restore.enabled = true;
        }
        else
        {
            ad_off_restore_eng.enabled = false;
            ad_off_restore_eng.enabled = true;
        }
    }
    public void on_click_inc()
    {
        sound_click_play();
        if (GameMgr.instance.language_korean)
        {
            Application.OpenURL("http://203.0.113.10:8080/game/resources/pdf/Terms_KR.pdf");
        }
        else
        {
            Application.OpenURL("http://203.0.113.10:8080/game/resources/pdf/Terms_EN.pdf");
        }
        button_reset();
    }
    public void on_click_option()
    {
        sound_click_play();
        // button_reset runs before the buttons below are disabled, because running it after would
        // turn them back on; they stay unclickable until the next button_reset, such as the one in
        // title_ui_disappear.
        button_reset();
        if (GameMgr.instance.language_korean)
        {
            // IsExit starts the title panel's exit animation; TitlePanel.anim_event is the method
            // that calls title_ui_disappear to do the actual swap.
            title_ui.GetComponent<Animator>().SetTrigger("IsExit");
        }
        else
        {
            title_ui_eng.GetComponent<Animator>().SetTrigger("IsExit");
        }
        if (GameMgr.instance.language_korean)
        {
            normal.enabled = false;
            hard.enabled = false;
            hell.enabled = false;
            impossible.enabled = false;
            option.enabled = false;
        }
        else
        {
            normal_eng.enabled = false;
            hard_eng.enabled = false;
            hell_eng.enabled = false;
            impossible_eng.enabled = false;
            option_eng.enabled = false;
        }
    }
    public void on_click_back()
    {
        // Clearing is_option first makes Escape quit again instead of calling this method a second
        // time.
        is_option = false;
        sound_click_play();
        // The option panel is not hidden here; its IsExit animation plays, and option_ui_disappear
        // is the method that hides it and brings the title back.
        back_second.SetActive(false);
        if (GameMgr.instance.language_korean)
        {
            option_ui.GetComponent<Animator>().SetTrigger("IsExit");
        }
        else
        {
            option_ui_eng.GetComponent<Animator>().SetTrigger("IsExit");
        }
        // The option buttons, back included, are disabled during the exit animation and re-enabled
        // by the next button_reset, such as the one in option_ui_disappear.
        if (GameMgr.instance.language_korean)
        {
            review.enabled = false;
            rank.enabled = false;
            tutorial.enabled = false;
            sound.enabled = false;
            sound_state_off.enabled = false;
            ad_off_restore.enabled = false;
            inc.enabled = false;
            back.enabled = false;
        }
        else
        {
            review_eng.enabled = false;
            rank_eng.enabled = false;
            tutorial_eng.enabled = false;
            sound_eng.enabled = false;
            sound_state_off_eng.enabled = false;
            ad_off_restore_eng.enabled = false;
            inc_eng.enabled = false;
            back.enabled = false;
        }
    }
    //----------------------------------------
    // 기타 이벤트 함수
    public void title_ui_disappear()
    {
        // Marks the option panel as open, so the Escape handling and the ad-off poll in Update
        // apply from here on.
        is_option = true;
        button_reset();
        if (GameMgr.instance.language_korean)
        {
            title_ui.SetActive(false);
        }
        else
        {
            title_ui_eng.SetActive(false);
        }
        if (GameMgr.instance.language_korean)
        {
            option_ui.SetActive(true);
        }
        else
        {
            option_ui_eng.SetActive(true);
        }
        back_second.SetActive(true);
        if (GameMgr.instance.language_korean)
        {
            option_ui.GetComponent<Animator>().SetTrigger("IsActive");
        }
        else
        {
            option_ui_eng.GetComponent<Animator>().SetTrigger("IsActive");
        }
        // The option panel may come up with its default sound button visible, so the buttons are
        // swapped to match a sound_off set earlier; when sound is on, nothing changes.
        if (GameMgr.instance.sound_off)
        {
            if (GameMgr.instance.language_korean)
            {
                sound.gameObject.SetActive(false);
                sound_state_off.gameObject.SetActive(true);
            }
            else
            {
                sound_eng.gameObject.SetActive(false);
                sound_state_off_eng.gameObject.SetActive(true);
            }
        }
        
    }
    public void option_ui_disappear()
    {
        // Reverses title_ui_disappear: button_reset first re-enables the buttons that
        // on_click_back disabled, then the option panel is hidden and the title panel plays
        // IsActive.
        button_reset();
        if (GameMgr.instance.language_korean)
        {
            option_ui.SetActive(false);
        }
        else
        {
            option_ui_eng.SetActive(false);
        }
        if (GameMgr.instance.language_korean)
        {
            title_ui.SetActive(true);
            title_ui.GetComponent<Animator>().SetTrigger("IsActive");
        }
        else
        {
            title_ui_eng.SetActive(true);
            title_ui_eng.GetComponent<Animator>().SetTrigger("IsActive");
        }
    }
    /// <summary>
    /// Toggles each Button's enabled flag off and back on, which makes Unity's Selectable drop a
    /// lingering pressed or highlighted state; only the active language's set is touched, plus the
    /// shared back button.
    /// </summary>
    private void button_reset()
    {
        if (GameMgr.instance.language_korean)
        {
            tutorial.enabled = false;
            tutorial.enabled = true;
            normal.enabled = false;
            normal.enabled = true;
            hard.enabled = false;
            hard.enabled = true;
            hard.enabled = false;
            hard.enabled = true;
            hell.enabled = false;
            hell.enabled = true;
            impossible.enabled = false;
            impossible.enabled = true;
            review.enabled = false;
            review.enabled = true;
            rank.enabled = false;
            rank.enabled = true;
            sound.enabled = false;
            sound.enabled = true;
            sound_state_off.enabled = false;
            sound_state_off.enabled = true;
            review.enabled = false;
            review.enabled = true;
            // ad_off_restore is only ever turned on here, never toggled off, and not at all once
            // ADD_OFF exists, so the disabled state set by add_off_button_disable stays.
            if (!PlayerPrefs.HasKey("ADD_OFF"))
            {
                ad_off_restore.enabled = true;
            }
            inc.enabled = false;
            inc.enabled = true;
            option.enabled = false;
            option.enabled = true;
        }
        else
        {
            tutorial_eng.enabled = false;
            tutorial_eng.enabled = true;
            normal_eng.enabled = false;
            normal_eng.enabled = true;
            hard_eng.enabled = false;
            hard_eng.enabled = true;
            hard_eng.enabled = false;
            hard_eng.enabled = true;
            hell_eng.enabled = false;
            hell_eng.enabled = true;
            impossible_eng.enabled = false;
            impossible_eng.enabled = true;
            review_eng.enabled = false;
            review_eng.enabled = true;
            rank_eng.enabled = false;
            rank_eng.enabled = true;
            sound_eng.enabled = false;
            sound_eng.enabled = true;
            sound_state_off_eng.enabled = false;
            sound_state_off_eng.enabled = true;
            review_eng.enabled = false;
            review_eng.enabled = true;
            if (!PlayerPrefs.HasKey("ADD_OFF"))
            {
                ad_off_restore_eng.enabled = true;
            }
            inc_eng.enabled = false;
            inc_eng.enabled = true;
            option_eng.enabled = false;
            option_eng.enabled = true;
        }
        back.enabled = false;
        back.enabled = true;
    }
    private void sound_click_play()
    {
        SoundMgr.instance.play_sfx(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sfx(transform.position, SoundMgr.instance.click_sfx);
        SoundMgr.instance.play_sfx(transform.position, SoundMgr.instance.click_sfx);
    }
    private void language_check()
    {                // 게임 언어 세팅
        // Any system language other than Korean falls back to the English UI; only one of the two
        // UI roots is activated, and the other keeps its scene state.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            ui_korean.SetActive(true);
            GameMgr.instance.language_korean = true;
        }
        else
        {
            ui_english.SetActive(true);
            GameMgr.instance.language_korean = false;
        }
    }
    private void agree_check()
    {
        // Without the AGREE key nothing changes, so the agreement panel and the title menu keep
        // their scene state until on_click_agree runs.
        if (PlayerPrefs.HasKey("AGREE"))
        {
            if (GameMgr.instance.language_korean)
            {
                inc_disp.SetActive(false);
                title_ui.SetActive(true);
            }
            else
            {
                inc_disp_eng.SetActive(false);
                title_ui_eng.SetActive(true);
            }
        }
    }
    private void add_off_button_disable()
    {
        if (GameMgr.instance.language_korean)
        {
            // CrossFadeAlpha with zero duration dims the image to half alpha at once; turning
            // raycastTarget off stops it receiving clicks, and disabling the Button removes its
            // interaction.
            ad_off_restore.gameObject.GetComponent<Image>().CrossFadeAlpha(.5f, 0f, true);
            ad_off_restore.gameObject.GetComponent<Image>().raycastTarget = false;
            ad_off_restore.enabled = false;
        }
        else
        {
            ad_off_restore_eng.gameObject.GetComponent<Image>().CrossFadeAlpha(.5f, 0f, true);
            ad_off_restore_eng.gameObject.GetComponent<Image>().raycastTarget = false;
            ad_off_restore_eng.enabled = false;
        }
    }
}
