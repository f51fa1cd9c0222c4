using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// In-play HUD that pauses and resumes with a 3-second countdown and restores a run carried over
/// after a rewarded ad.
/// </summary>
public class NormalUI : MonoBehaviour {

    public  EnemyPool   enemy_pool;         // Enemy 생성 타임 가져오기용

    public  GameObject  bgm_backup;         // 배경음악 오브젝트를 백업함(PAUSE-OFF 됐을때 "BGM" 태그 오브젝트 합침을 방지하기 위함)

    public  Button  pause_button;   // 일시정지 버튼

    public  GameObject  backup_game_over_disp;          // 게임오버시 스코어 UI 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_game_over_disp_eng;      // 게임오버시 스코어 UI(ENG) 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_game_over_effect;        // 게임오버시 이펙트 UI 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_score_disp;              // 게임오버시 스코어 UI 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_best_score_disp;         // 게임오버시 베스트 점수 UI 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_game_over_score_disp;    // 게임오버시 게임오버시 점수 디스플레이 UI 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_game_over_score_disp_eng;// 게임오버시 게임오버시 점수 디스플레이 UI(ENG) 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)
    public  GameObject  backup_crash_effect;            // 게임오버시 자동차 충돌 이펙트 UI 복사해서 남겨두기(GPGS 에러나도 UI 깔끔하게 나오게)

    public  GameObject  pause_ui;           // PAUSE UI
    public  GameObject  pause_off_button;   // PAUSE-OFF 버튼
    public  GameObject  car_1;              // 자동차_1 (event)
    public  GameObject  car_2;              // 자동차_2 (event)
    public  GameObject  car_3;              // 자동차_3 (event)
    public  GameObject  car_4;              // 자동차_4 (event)
    public  GameObject  rain;               // 비 (event)

    public  Text    pause_off_second;       // 재개까지 남은 초
    public  Text    best_score;             // 글로벌 탐색시 캔버스를 못 찾는 문제 때문에 best_score 라는 텍스트가 필요함

    private int     pause_off_second_value = 3;     // 재개까지 남은 초 기본값
    private bool    on_coroutine_running;           // 코루틴 중첩 방지 체크용

    void Start() {
        SoundMgr.instance.play_voice(transform.position, SoundMgr.instance.voice_start_sfx);    // 보이스 플레이
        SoundMgr.instance.play_voice(transform.position, SoundMgr.instance.voice_start_sfx);    // 보이스 플레이
        GameMgr.instance.score = 0;
        GameMgr.instance.voice_playing = false;                   // 보이스 재생중(여부) false

        // 씬 넘어가면서 생겼던 BGM 오브젝트 전부 제거
        GameObject[] BGM = GameObject.FindGameObjectsWithTag("BGM");
        foreach (GameObject obj in BGM) {
            obj.SetActive(false);       // so a continue's pause in this frame backs up none of them
            Destroy(obj, 0f);
        }
        GameMgr.instance.effect_processing = false;
        GameMgr.instance.processing = false;
        SoundMgr.instance.play_engine(transform.position, SoundMgr.instance.engine_loop_sfx);  // 엔진음
        // Restores the score, speed and spawn timing saved by GameOverUI.play_continue, then
        // zeroes the saved values so later runs start clean.
        if (GameMgr.instance.watching_add_complete) {
            GameMgr.instance.watching_add_complete = false;
            GameMgr.instance.is_continue = true;
            GameMgr.instance.reference_set_delay();
            GameMgr.instance.score = GameMgr.instance.save_score;
            GameMgr.instance.speed = GameMgr.instance.save_speed;
            enemy_pool.create_time = GameMgr.instance.save_create_time;
            GameMgr.instance.score_disp.text = "" + GameMgr.instance.score;

            // 이어서 재생 하는 동안 보관하고 있다가 사용이 끝나면 해제
            GameMgr.instance.save_score = 0;
            GameMgr.instance.save_speed = 0f;
            GameMgr.instance.save_create_time = 0f;

            // Pausing and then starting the resume countdown at once gives the player 3 seconds
            // before a continued run goes on.
            on_click_pause();
            on_click_pause_off();
        }
    }

    void Update() {
        if (GameMgr.instance.game_over) {
            pause_button.gameObject.SetActive(false);
            // Runs every frame after game over, removing one BGM and one SFX object per frame
            // until none remain.
            Destroy(GameObject.FindWithTag("BGM"), 0f);             // Destroy 후 한번만 재생
            Destroy(GameObject.FindWithTag("SFX"), 0f);             // Destroy 후 한번만 재생
        }

        if (!GameMgr.instance.game_over) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                if (GameMgr.instance.timescale_state) {
                    if (!on_coroutine_running) {
                        // Escape during a pause leaves for Title, but not while the countdown is
                        // running; the time scale is restored first because it stays at 0 across
                        // scene loads.
                        Time.timeScale = 1f;

                        GameMgr.instance.level = 0;
                        GameMgr.instance.speed = 0.1f;
                        GameMgr.instance.game_over = false;
                        GameMgr.instance.game_set = false;
                        GameMgr.instance.title_ui = true;
                        GameMgr.instance.timescale_state = false;

                        SceneManager.LoadScene("Title");
                    }
                } else {
                    on_click_pause();
                }
            }
        }
    }

    private IEnumerator pause_off() {
        on_coroutine_running = true;
        pause_off_button.SetActive(false);
        pause_off_second.enabled = true;
        while (true) {
            yield return new WaitForSeconds(1f);
            // The countdown only moves on while the game is still marked paused.
            if (GameMgr.instance.timescale_state) {
                // WaitForSeconds uses scaled time, which is 1 again since on_click_pause_off set
                // it, so each step is one real second: 3, 2, 1, then resume at 0.
                pause_off_second_value = pause_off_second_value - 1;
                pause_off_second.text = "" + pause_off_second_value;
                if (pause_off_second_value == 0 && GameMgr.instance.timescale_state) {
                    // Reactivates the BGM object stored at pause instead of creating a new one, so
                    // no second BGM object builds up.
                    bgm_backup.SetActive(true);
                    pause_off_second_value = 3;
                    pause_off_second.text = "" + pause_off_second_value;
                    pause_off_second.enabled = false;
                    pause_ui.SetActive(false);
                    GameMgr.instance.timescale_state = false;

                    GameObject[] Enemy = GameObject.FindGameObjectsWithTag("Enemy");
                    foreach (GameObject obj in Enemy) {
                        obj.GetComponent<Animator>().enabled = true;
                    }
                    car_1.GetComponent<Animator>().enabled = true;
                    car_2.GetComponent<Animator>().enabled = true;
                    // car_3 and car_4 may be unset in some level scenes; rain is only handled
                    // together with car_4.
                    if (car_3 != null) {
                        car_3.GetComponent<Animator>().enabled = true;
                    }
                    if (car_4 != null) {
                        car_4.GetComponent<Animator>().enabled = true;
                        rain.GetComponent<Animator>().enabled = true;
                    }

                    // StopCoroutine by name stops this routine since it was started by name, so
                    // the loop ends after this pass.
                    StopCoroutine("pause_off");

                    on_coroutine_running = false;
                }
            }
        }
    }

    // PAUSE 버튼
    public void on_click_pause() {
        // Pause does nothing in the tutorial.
        if (!GameMgr.instance.tutorial) {
            Time.timeScale = 0f;        // PAUSE

            // 백업
            GameObject[] BGM = GameObject.FindGameObjectsWithTag("BGM");
            foreach (GameObject obj in BGM) {
                // If several BGM objects exist, only the last one found is kept for the resume
                // step, though all are hidden.
                bgm_backup = obj;
                obj.SetActive(false);
            }

            GameObject[] SFX = GameObject.FindGameObjectsWithTag("SFX");
            foreach (GameObject obj in SFX) {
                Destroy(obj, 0f);
            }
            pause_button.enabled = false;
            pause_button.enabled = true;
            pause_off_button.SetActive(true);
            pause_ui.SetActive(true);
            GameMgr.instance.timescale_state = true;

            GameObject[] Enemy = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject obj in Enemy) {
                obj.GetComponent<Animator>().enabled = false;
            }
            car_1.GetComponent<Animator>().enabled = false;
            car_2.GetComponent<Animator>().enabled = false;
            if (car_3 != null) {
                car_3.GetComponent<Animator>().enabled = false;
            }
            if (car_4 != null) {
                car_4.GetComponent<Animator>().enabled = false;
                rain.GetComponent<Animator>().enabled = false;
            }
        }
    }

    // PAUSE-OFF 버튼
    public void on_click_pause_off() {
        // Game time resumes here, at the start of the countdown; enemy and car animators stay off
        // until the count reaches 0.
        Time.timeScale = 1f;        // PAUSE 해제
        StartCoroutine("pause_off");
    }
}
