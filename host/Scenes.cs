// The game's scenes, built as the Unity editor would hold them: the real scripts on their objects,
// each field a script reads set to an object named after it, active or not as the scene opens.
// The screen is 720 x 1280 pixels and the camera's view 10 units high, so 5.625 units wide.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code and registers one builder per scene name with SceneManager; the four
/// play levels share one builder and differ only in lane count. make creates positioned, tagged
/// objects and box gives them colliders. wire creates named children and assigns them to the
/// script's public fields by reflection, and button hooks clicks to on_click_ methods that are
/// looked up by name. A name in a spec string must therefore match a public field or method on the
/// script it is wired to.
/// </summary>
public static class Scenes {

    const float width = 5.625f;     // 화면 너비
    const float car_y = -3.5f;      // 자동차 높이

    public static void register() {
        SceneManager.add("Loading", loading);
        SceneManager.add("Title", title);
        SceneManager.add("Tutorial", tutorial);
        SceneManager.add("Normal", () => play(4));
        SceneManager.add("Hard", () => play(5));
        SceneManager.add("Hell", () => play(6));
        SceneManager.add("Impossible", () => play(7));
    }

    // 첫 씬: 매니저들과 로고
    static void loading() {
        // GameMgr and SoundMgr exist only here; their Awake keeps them across scene loads, so
        // later scenes rely on Loading having run first.
        make("GameMgr").AddComponent<GameMgr>();
        SoundMgr sound = make("SoundMgr").AddComponent<SoundMgr>();
        sound.click_sfx = new AudioClip("click", 0.2f);
        sound.crash_sfx = new AudioClip("crash", 1f);
        sound.voice_start_sfx = new AudioClip("voice_start", 1.5f);
        sound.voice_game_over_sfx = new AudioClip("voice_game_over", 1.5f);
        sound.engine_loop_sfx = new AudioClip("engine_loop", 3f);
        sound.title_bgm = new AudioClip("title_bgm", 60f);
        make("ScreenSet").AddComponent<ScreenSet>();
        LoadingScreen screen = make("LoadingScreen").AddComponent<LoadingScreen>();
        wire(screen, screen.gameObject, "company_logo");
        // wire set company_logo to a component of its field's type, and this starts it disabled.
        screen.company_logo.enabled = false;
    }

    static void title() {
        GameObject canvas = make("Canvas");
        TitleUI ui = canvas.AddComponent<TitleUI>();
        // wire returns objects in the order of the names, so index 0 is the Korean root and index
        // 1 the English one; both start inactive.
        GameObject[] languages = wire(ui, canvas, "ui_korean ui_english", false);
        // Each pass wires the same names, with the English pass adding "_eng" to each field looked
        // up, e.g. title_ui then title_ui_eng.
        foreach (string eng in new[] { "", "_eng" }) {
            GameObject root = languages[eng == "" ? 0 : 1];
            wire(ui, wire(ui, root, "inc_disp", true, eng)[0], "agree terms pp");
            GameObject[] panels = wire(ui, root, "title_ui option_ui", false, eng);
            wire(ui, panels[0], "normal hard hell impossible option normal_best_score hard_best_score hell_best impossible_best", true, eng);
            // In "sound:sound_off" the field is sound, but its click goes to on_click_sound_off.
            wire(ui, panels[1], "review rank sound:sound_off tutorial inc ad_off_restore", true, eng);
            wire(ui, panels[1], "sound_state_off:sound_on", false, eng);
            panels[0].AddComponent<TitlePanel>();
            panels[0].AddComponent<Animator>().on_trigger("IsExit", "anim_event");
            panels[1].AddComponent<OptionPanel>();
            panels[1].AddComponent<Animator>().on_trigger("IsExit", "anim_event");
        }
        // The inner call returns back_second (inactive), and the outer call puts a back button
        // inside it.
        wire(ui, wire(ui, canvas, "back_second", false)[0], "back");
        review_panel(ui, canvas);
        wire(ui, canvas, "GPGSMgr", false)[0].AddComponent<GPGSMgr>();
        make("IapMgr").AddComponent<IAPManager>();
    }

    static void tutorial() {
        camera();
        GameObject yellow = car("yellow", 3, 4);
        // The tutorial has only one car, so the sensor's yellow_car points at its own object.
        yellow.GetComponent<SwipeSensor>().yellow_car = yellow;
        TutoUI ui = make("Canvas").AddComponent<TutoUI>();
        ui.yellow_car = yellow;
        wire(ui, ui.gameObject, "finger change_effect message message_ message_eng message__eng");
        // The chained assignment disables four graphics; finger and message stay visible.
        ui.change_effect.enabled = ui.message_.enabled = ui.message_eng.enabled = ui.message__eng.enabled = false;
    }

    // 플레이 씬: 레벨 N 은 N+3 차선
    static void play(int lanes) {
        camera();
        GameObject background = make("BackGround");
        // z 1 keeps the tiles behind the cars at z 0, so a raycast, which takes the lowest z,
        // finds a car before a tile.
        background.transform.localPosition = new Vector3(0f, 0f, 1f);
        BackGroundRoll roll = background.AddComponent<BackGroundRoll>();
        // 타일은 아래로 back_1, back_2, back_3 순서; swap 은 세 타일 높이만큼 올려서 맨 위에 붙임
        float tile = (lanes == 4 ? 30.02714f : 29.5f) / 3;
        GameObject[] tiles = Enumerable.Range(0, 3).Select(i => make("back_" + (i + 1), background, 0f, -i * tile)).ToArray();
        foreach (GameObject t in tiles) {
            t.AddComponent<BackGroundPart>();
            // Only the first tile's collider starts enabled, and physics ignores disabled
            // colliders.
            box(t, width, tile).enabled = t == tiles[0];
        }
        roll.back_1 = tiles[0];
        roll.back_2 = tiles[1];
        roll.back_3 = tiles[2];

        EnemyPool pool = make("EnemyPool").AddComponent<EnemyPool>();
        pool.back_ground_roll = roll;
        pool.level_up_time = 10f;
        pool.create_time = 1f;
        pool.max_enemy = 10;
        pool.enemy_prefab = make("enemy", active: false, tag: "Enemy");
        pool.enemy_prefab.AddComponent<EnemyCtrl>();
        pool.enemy_prefab.AddComponent<Animator>();
        box(pool.enemy_prefab, 0.6f, 0.6f);
        for (int i = 1; i <= lanes; i++) {
            // Only spawn_point_1 to spawn_point_N are set; with 4 lanes, spawn_point_5 to 7 stay
            // unset. At y 6.5, spawns sit 1.5 units above the view's top edge at 5.
            typeof(EnemyPool).GetField("spawn_point_" + i).SetValue(pool, make("spawn_point_" + i, pool.gameObject, lane_x(i, lanes), 6.5f));
        }
        // The Dead Line sits 1.5 units below the bottom edge, and its 20-unit width spans far past
        // the 5.625-unit screen.
        box(make("Dead Line", null, 0f, -6.5f, tag: "Dead Line"), 20f, 1f);

        // 빨강, 노랑; 초록은 Hell 부터, 파랑은 Impossible
        string[] colors = { "red", "yellow", "green", "blue" };
        GameObject[] cars = Enumerable.Range(0, Math.Max(2, lanes - 3)).Select(i => car(colors[i], i + 2, lanes)).ToArray();
        foreach (GameObject c in cars) {
            SwipeSensor sensor = c.GetComponent<SwipeSensor>();
            sensor.red_car = cars[0];
            sensor.yellow_car = cars[1];
            // ElementAtOrDefault leaves green and blue null when those cars were not made.
            sensor.green_car = cars.ElementAtOrDefault(2);
            sensor.blue_car = cars.ElementAtOrDefault(3);
        }

        GameObject canvas = make("Canvas");
        NormalUI ui = canvas.AddComponent<NormalUI>();
        ui.enemy_pool = pool;
        ui.car_1 = cars[0];
        ui.car_2 = cars[1];
        ui.car_3 = cars.ElementAtOrDefault(2);
        ui.car_4 = cars.ElementAtOrDefault(3);
        if (lanes == 7) {
            ui.rain = make("rain");
            ui.rain.AddComponent<Animator>();
        }
        // pause_button is the field, and its clicks go to on_click_pause.
        wire(ui, canvas, "pause_button:pause best_score backup_score_disp bgm_backup");
        wire(ui, canvas, "backup_crash_effect", false)[0].AddComponent<CFX_AutoStopLoopedEffect>();
        wire(ui, wire(ui, canvas, "pause_ui", false)[0], "pause_off_button pause_off_second");
        // This hooks pause_off_button's click to on_click_pause_off.
        button(ui.pause_off_button, ui, "pause_off");
        ui.pause_off_second.enabled = false;
        ui.pause_off_second.text = "3";

        // 게임오버 UI: 한국어 애니메이터와 영어 애니메이터가 같은 오브젝트에
        GameObject over = make("game_over_ui", canvas, active: false);
        GameOverUI game_over = over.AddComponent<GameOverUI>();
        // Both animators get the same trigger; only the second is kept in eng_animator.
        over.AddComponent<Animator>().on_trigger("IsExit", "over_ui_disappear");
        game_over.eng_animator = over.AddComponent<Animator>();
        game_over.eng_animator.on_trigger("IsExit", "over_ui_disappear");
        game_over.enemy_pool = pool;
        foreach (string eng in new[] { "", "_eng" }) {
            GameObject panel = wire(game_over, over, "game_over_panel", false, eng)[0];
            // In the English pass, "continue_" looks up the field continue__eng; if that is a
            // Button or absent, TrimEnd makes the click call on_click_continue.
            wire(game_over, panel, "retry back_home share continue_ option continue_time_disp continue_invisible_effect", true, eng);
            // This is wired onto NormalUI, not GameOverUI, though it sits inside the game over
            // panel.
            wire(ui, panel, "backup_game_over_score_disp", true, eng);
            GameObject option = wire(game_over, over, "option_panel", false, eng)[0];
            wire(game_over, option, "review rank tutorial sound inc ad_off_restore", true, eng);
            wire(game_over, option, "sound_off:sound_on", false, eng);
            option.AddComponent<OptionPanel>().game_over_ui = over;
            option.AddComponent<Animator>().on_trigger("IsExit", "anim_event_over");
        }
        wire(game_over, over, "best_score_disp new_best_info");
        wire(game_over, wire(game_over, over, "back_second", false)[0], "back");
        review_panel(game_over, over);
        wire(game_over, over, "GPGSMgr", false)[0].AddComponent<GPGSMgr>();
        game_over.continue_time_disp.text = game_over.continue_time_disp_eng.text = "10";
        game_over.continue_invisible_effect.enabled = game_over.continue_invisible_effect_eng.enabled = false;
        game_over.new_best_info.text = "NEW BEST";
        game_over.smgr = make("ShareMgr").AddComponent<ShareMgr>();
        // NormalUI's backup fields point into the game over UI; GameMgr.game_over_disp activates
        // and fills these through NormalUI after a crash.
        ui.backup_game_over_effect = over;
        ui.backup_game_over_disp = game_over.game_over_panel;
        ui.backup_game_over_disp_eng = game_over.game_over_panel_eng;
        ui.backup_best_score_disp = game_over.best_score_disp.gameObject;
        // GameMgr reads the score Text from backup_score_disp, so the Text added here must exist
        // before play starts.
        foreach (GameObject text in new[] { ui.backup_score_disp, ui.backup_game_over_score_disp, ui.backup_game_over_score_disp_eng }) {
            text.AddComponent<Text>().text = "0";
        }
        make("IapMgr").AddComponent<IAPManager>();
        make("AdMobMgr").AddComponent<Admob>();
    }

    static void camera() {
        GameObject camera = make("Main Camera", tag: "MainCamera");
        // Camera.main is found through the MainCamera tag set above.
        camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        box(camera, 0.1f, 0.1f);
    }

    static float lane_x(int line, int lanes) => -width / 2 + (line - 0.5f) * width / lanes;

    // 자동차: 몸체는 car_color 태그, 자식 core 는 RCC, YCC, GCC, BCC 태그
    static GameObject car(string color, int line, int lanes) {
        // "red" becomes the tag "Red", and the core's tag becomes "RCC".
        string tag = char.ToUpper(color[0]) + color.Substring(1);
        GameObject o = make(color + "_car", null, lane_x(line, lanes), car_y, tag: tag);
        CarCtrl ctrl = o.AddComponent<CarCtrl>();
        for (int i = 1; i <= 7; i++) {
            typeof(CarCtrl).GetField("line_" + i).SetValue(ctrl, new Vector2(lane_x(i, lanes), car_y));
        }
        ctrl.step = 0.15f;
        ctrl.change_time = 0.3f;
        ctrl.line = line;
        ctrl.last_line = lanes;
        o.AddComponent<SwipeSensor>().car_color = tag;
        o.AddComponent<Animator>();
        box(o, 0.6f, 1.2f);
        GameObject core = make("core", o, tag: tag[0] + "CC");
        // At local z 0.5 the core lies behind the body, so a touch there hits the body first.
        core.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        core.AddComponent<CarCoreline>().car_name = o.name;
        box(core, 0.5f, 1f);
        // The crash effect starts inactive; GameMgr activates it on the last moved car after a
        // crash.
        ctrl.crash_effect = make("crash_effect", o, active: false);
        ctrl.crash_effect.AddComponent<CFX_AutoStopLoopedEffect>();
        ctrl.zb_effect = make("zb_effect", o, active: false);
        return o;
    }

    static void review_panel(MonoBehaviour ui, GameObject parent) {
        GameObject panel = wire(ui, parent, "review_panel", false)[0];
        Animator animator = panel.AddComponent<Animator>();
        animator.on_switch_on("core_activation");
        animator.on_trigger("OnExit", "core_off");
        ReviewPanel review = panel.AddComponent<ReviewPanel>();
        // The core starts inactive, and its exit and accept buttons are wired inside it.
        review.review_pannel_core = make("review_pannel_core", panel, active: false);
        wire(ui, review.review_pannel_core, "review_panel_exit review_accept");
    }

    static GameObject make(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true, string tag = "Untagged") {
        GameObject o = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root.
        o.transform.SetParent(parent?.transform);
        // This is set after parenting, so x and y are relative to the parent.
        o.transform.localPosition = new Vector3(x, y, 0f);
        o.SetActive(active);
        return o;
    }

    static BoxCollider2D box(GameObject o, float w, float h) {
        BoxCollider2D collider = o.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(w, h);
        return collider;
    }

    /// <summary>
    /// Makes an object inside parent for each name (with eng after it where the script has such a
    /// field) and sets the script's field of that name to it or to its component. A button, or a
    /// name with no field, is clicked through the script's on_click_ method of the name, or of the
    /// method after a colon.
    /// </summary>
    static GameObject[] wire(MonoBehaviour script, GameObject parent, string names, bool active = true, string eng = "") {
        return names.Split(' ').Select(spec => {
            string[] parts = spec.Split(':');
            // The eng suffix is added before the lookup, so a missing English field falls back to
            // a button named after the spec.
            FieldInfo field = script.GetType().GetField(parts[0] + eng);
            // The object is named after the field found, such as "title_ui_eng", or after the bare
            // spec when no field exists.
            GameObject o = make(field?.Name ?? parts[0], parent, active: active);
            if (field == null || field.FieldType == typeof(Button)) {
                // The method name comes from after the colon, or otherwise from the spec with
                // trailing underscores removed.
                Button b = button(o, script, parts.Length > 1 ? parts[1] : parts[0].TrimEnd('_'));
                field?.SetValue(script, b);
            } else if (field.FieldType == typeof(GameObject)) {
                field.SetValue(script, o);
            } else {
                // Any other field type gets a component of exactly that type, and a Text starts
                // showing "0".
                Component component = o.AddComponent(field.FieldType);
                if (component is Text text) {
                    text.text = "0";
                }
                field.SetValue(script, component);
            }
            return o;
        }).ToArray();
    }

    static Button button(GameObject o, MonoBehaviour script, string method) {
        o.AddComponent<Image>();
        Button b = o.AddComponent<Button>();
        // The method is looked up by name only when clicked. DoNotWrapExceptions lets an exception
        // from the handler surface as itself rather than wrapped in TargetInvocationException.
        b.onClick.AddListener(() => script.GetType().GetMethod("on_click_" + method).Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null));
        return b;
    }
}
