using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's state across scenes: the chosen level, the score and its best, the speed, the flags
/// that the scripts share, and the game over that follows a crash.
/// </summary>
public class GameMgr : MonoBehaviour {

    public  static  GameMgr instance;

    public  bool    timescale_state;        // 일시정지 중
    public  bool    game_over;              // 충돌
    public  bool    game_set;               // 게임오버 화면 (자동차, 적 숨김)
    public  bool    voice_playing;          // 보이스 재생중
    public  bool    tutorial;               // 튜토리얼 중
    public  bool    tuto_complete;          // 튜토리얼 완료
    public  bool    first_login = true;     // "Not First" 키가 없으면 튜토리얼로
    public  bool    language_korean;        // 한국어 UI
    public  bool    title_ui;               // 타이틀 화면 중
    public  bool    effect_processing;      // 충돌 이펙트 처리중
    public  bool    processing;             // 게임오버 처리중
    public  bool    watching_add_complete;  // 동영상 시청 완료
    public  bool    watching_add_closed;    // 동영상 강제로 닫음
    public  bool    is_continue;            // 이어하기 중
    public  bool    purchase_add_off;       // 광고 제거 구입
    public  bool    mobile_platform;        // 안드로이드
    public  bool    gpgs_login;             // 구글 로그인
    public  bool    sound_off;              // 음소거

    public  int     level;                  // normal = 1, hard = 2, hell = 3, impossible = 4, tutorial = 0
    public  int     continue_count;         // 이어하기 횟수

    public  long    score;
    public  long    save_score;             // 이어하기용 점수
    public  float   speed = 0.1f;
    public  float   save_speed;             // 이어하기용 속도
    public  float   save_create_time;       // 이어하기용 생성 시간

    public  Text        score_disp;         // 점수 UI
    public  GameObject  last_move_car;      // 마지막으로 움직인 자동차
    public  GameObject  bgm_backup;         // 음소거시 배경음악 백업

    private static  readonly string[]   level_names = { "Normal", "Hard", "Hell", "Impossible" };
    private static  readonly float[]    start_speeds = { 0.1f, 0.12f, 0.14f, 0.16f };

    private long        best;               // 선택한 레벨의 베스트 점수
    private NormalUI    normal_ui;          // 플레이 씬의 레퍼런스

    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update() {
        // 충돌하면 마지막 자동차에 충돌 이펙트, 잠시 후 게임오버 화면
        if (game_over && !tutorial && !effect_processing) {
            effect_processing = true;
            last_move_car.GetComponent<CarCtrl>().crash_effect.SetActive(true);
            Invoke("game_over_disp", 1f);
        }
    }

    // 점수 업데이트
    public void score_update() {
        score++;
        score_disp.text = "" + score;
    }

    // 선택한 레벨의 베스트 점수
    public void best_score_set() {
        best = PlayerPrefs.GetInt(level_names[level - 1] + " Best");
    }

    // 레벨의 시작 속도
    public void speed_set() {
        speed = start_speeds[level - 1];
        reference_set_delay();
    }

    // 씬 로드 후 NormalUI 에서 레퍼런스 가져오기
    public void reference_set_delay() {
        StartCoroutine(reference_set());
    }

    private IEnumerator reference_set() {
        // 새 씬의 NormalUI 가 생길 때까지 대기 (지금 씬의 것이면 로드 전)
        GameObject canvas = GameObject.Find("Canvas");
        while (canvas == null || canvas.GetComponent<NormalUI>() == null || canvas.GetComponent<NormalUI>() == normal_ui) {
            yield return null;
            canvas = GameObject.Find("Canvas");
        }
        normal_ui = canvas.GetComponent<NormalUI>();
        score_disp = normal_ui.backup_score_disp.GetComponent<Text>();
        normal_ui.best_score.text = "" + best;
    }

    // 게임오버 화면
    private void game_over_disp() {
        game_set = true;

        // 베스트 점수 갱신
        bool new_best = score > best;
        if (new_best) {
            best = score;
            PlayerPrefs.SetInt(level_names[level - 1] + " Best", (int)score);
            string renewal_count = "Best Renewal Count " + level_names[level - 1];
            PlayerPrefs.SetInt(renewal_count, PlayerPrefs.GetInt(renewal_count) + 1);
        }

        normal_ui.backup_crash_effect.transform.position = last_move_car.transform.position;
        normal_ui.backup_crash_effect.SetActive(true);
        normal_ui.backup_game_over_effect.SetActive(true);     // GameOverUI 시작 (계속하기 카운트)
        normal_ui.backup_best_score_disp.SetActive(true);
        if (language_korean) {
            normal_ui.backup_game_over_disp.SetActive(true);
            normal_ui.backup_game_over_score_disp.GetComponent<Text>().text = "" + score;
        } else {
            normal_ui.backup_game_over_disp_eng.SetActive(true);
            normal_ui.backup_game_over_score_disp_eng.GetComponent<Text>().text = "" + score;
        }
        GameOverUI game_over_ui = normal_ui.backup_game_over_effect.GetComponent<GameOverUI>();
        game_over_ui.best_score();
        game_over_ui.new_best_info.enabled = new_best;
    }
}
