using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds, each on an object of its own tagged by kind, and keeps them silent while
/// GameMgr.sound_off is set; only a mute button's own click is heard then.
/// </summary>
public class SoundMgr : MonoBehaviour {

    public  static  SoundMgr    instance;

    public  AudioClip   click_sfx;              // 버튼 클릭
    public  AudioClip   crash_sfx;              // 충돌음
    public  AudioClip   voice_start_sfx;        // 시작 보이스
    public  AudioClip   voice_game_over_sfx;    // 게임오버 보이스
    public  AudioClip   engine_loop_sfx;        // 엔진음
    public  AudioClip   title_bgm;              // 타이틀 배경음악

    private List<GameObject>    voices = new List<GameObject>();    // 재생중인 보이스

    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update() {
        voices.RemoveAll(voice => voice == null);
        GameMgr.instance.voice_playing = voices.Count > 0;
    }

    // 타이틀 배경음악 (하나만)
    public void play_bgm() {
        if (!GameMgr.instance.sound_off && GameObject.FindWithTag("BGM") == null) {
            DontDestroyOnLoad(play(transform.position, title_bgm, "BGM", true, 1f));
        }
    }

    // 엔진음
    public void play_engine(Vector3 pos, AudioClip clip) {
        if (!GameMgr.instance.sound_off) {
            play(pos, clip, "BGM", true, 1f);
        }
    }

    // 보이스
    public void play_voice(Vector3 pos, AudioClip clip) {
        if (!GameMgr.instance.sound_off) {
            voices.Add(play(pos, clip, "SFX", false, 1f));
        }
    }

    // 효과음
    public void play_sfx(Vector3 pos, AudioClip clip) {
        if (!GameMgr.instance.sound_off) {
            play(pos, clip, "Sfx", false, 1f);
        }
    }

    // 사운드 버튼 클릭음 (음소거 중에도 재생)
    public void play_sound_off_click(Vector3 pos, AudioClip clip) {
        play(pos, clip, "Untagged", false, 1f);
    }

    // 충돌음, 게임오버 보이스 (게임오버시 제거되지 않게 태그 없음)
    public void play_crash_sfx(Vector3 pos, AudioClip clip) {
        if (!GameMgr.instance.sound_off) {
            play(pos, clip, "Untagged", false, 1f);
        }
    }

    // 소리 없는 클릭
    public void play_virtual(Vector3 pos, AudioClip clip) {
        if (!GameMgr.instance.sound_off) {
            play(pos, clip, "Untagged", false, 0f);
        }
    }

    private GameObject play(Vector3 pos, AudioClip clip, string tag, bool loop, float volume) {
        GameObject sound = new GameObject(clip.name);
        sound.tag = tag;
        sound.transform.position = pos;
        AudioSource source = sound.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
        if (!loop) {
            Destroy(sound, clip.length);
        }
        return sound;
    }
}
