// One test a job of the game, played through the scenes that the start builds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : Game {

    [Fact]
    public void splash_opens_the_title_after_three_seconds() {
        // The test drives the engine by hand from the first start, so the splash timer counts from
        // this call.
        Program.start();
        // Running 2.9 s and then 0.2 s brackets the switch: the title must not open before 3 s but
        // must be open by 3.1 s.
        Engine.run(2.9f);
        Assert.Equal("Loading", scene);
        Engine.run(0.2f);
        Assert.Equal("Title", scene);
    }

    [Fact]
    public void consent_waits_for_agree_which_is_kept_for_the_next_start() {
        // With no consent stored, the consent display covers the title until agree is pressed.
        to_title(agreed: false);
        Assert.True(shown("inc_disp"));
        Assert.False(shown("title_ui"));
        Program.press("agree");
        Assert.False(shown("inc_disp"));
        Assert.True(shown("title_ui"));

        // After a reset the title comes up without the consent display, so pressing agree is
        // expected to be stored in PlayerPrefs rather than held in the running game.
        Engine.reset();
        to_title(agreed: false);
        Assert.True(shown("title_ui"));
    }

    [Theory]
    [InlineData(false, "KR")]
    [InlineData(true, "EN")]
    public void terms_and_policy_open_in_the_players_language(bool in_english, string language) {
        if (in_english) {
            english();
        }
        to_title(agreed: false);
        Program.press("terms");
        Program.press("pp");
        // Each document's URL ends with the language code from the data row: KR by default and EN
        // after english(). The test checks both URLs in the same printed output.
        Assert.Contains("open url: http://203.0.113.10:8080/game/resources/pdf/Terms_" + language + ".pdf", printed());
        Assert.Contains("open url: http://203.0.113.10:8080/game/resources/pdf/Policy_" + language + ".pdf", printed());
    }

    [Theory]
    [InlineData(false, "")]
    [InlineData(true, "_eng")]
    public void title_shows_each_levels_stored_best(bool in_english, string eng) {
        if (in_english) {
            english();
        }
        // A different best for each level shows whether each title field reads its own key; one
        // shared value would hide a field wired to the wrong level.
        PlayerPrefs.SetInt("Normal Best", 4);
        PlayerPrefs.SetInt("Hard Best", 6);
        PlayerPrefs.SetInt("Hell Best", 8);
        PlayerPrefs.SetInt("Impossible Best", 10);
        to_title();
        // English runs use the same field names plus an "_eng" suffix. In the Korean row the
        // suffix is the empty string, so the names are used unchanged.
        Assert.Equal("4", text("normal_best_score" + eng));
        Assert.Equal("6", text("hard_best_score" + eng));
        Assert.Equal("8", text("hell_best" + eng));
        Assert.Equal("10", text("impossible_best" + eng));
    }

    [Theory]
    [InlineData("normal", "Normal", 1, 0.1f)]
    [InlineData("hard", "Hard", 2, 0.12f)]
    [InlineData("hell", "Hell", 3, 0.14f)]
    [InlineData("impossible", "Impossible", 4, 0.16f)]
    public void a_level_button_starts_that_level_with_its_best(string button, string level_scene, int level, float speed) {
        // The stored best of 7 must reach the in-game best display, which shows that the level
        // reads the "<Scene> Best" key of its own scene.
        PlayerPrefs.SetInt(level_scene + " Best", 7);
        to_level(button);
        Assert.Equal(level_scene, scene);
        Assert.Equal(level, mgr.level);
        // In the data rows the speed rises by 0.02 per level: Normal 0.1, Hard 0.12, Hell 0.14,
        // Impossible 0.16.
        Assert.Equal(speed, mgr.speed);
        Assert.Equal("7", text("best_score"));
        // A level has level + 3 lanes. For Hard (level 2), spawn_point_5 is shown and
        // spawn_point_6 is hidden; for Impossible (level 4), 7 is shown and 8 hidden.
        Assert.True(shown("spawn_point_" + (level + 3)));
        Assert.False(shown("spawn_point_" + (level + 4)));
    }

    [Fact]
    public void a_level_button_opens_the_tutorial_until_it_has_been_finished() {
        to_title(tutorial_done: false);
        // Any level button would do here. Hell is used to show that the tutorial opens in place of
        // the chosen level and not just in place of Normal.
        Program.press("hell");
        Engine.frame();
        Assert.Equal("Tutorial", scene);
        Assert.True(mgr.tutorial);
    }

    [Fact]
    public void options_open_and_close_and_the_back_key_goes_back_then_quits() {
        to_title();
        Program.press("option");
        Assert.False(shown("title_ui"));
        Assert.True(shown("option_ui"));
        Assert.True(shown("back"));
        Program.press("back");
        Engine.frame();
        Assert.True(shown("title_ui"));
        Assert.False(shown("option_ui"));

        Program.press("option");
        // The back key on the options screen does the same as the back button: it returns to the
        // title without quitting.
        Program.back();
        Engine.frame();
        Assert.True(shown("title_ui"));
        Assert.DoesNotContain("application: quit", printed());
        // Only a back key pressed on the title itself quits the application.
        Program.back();
        Assert.Contains("application: quit", printed());
    }

    [Fact]
    public void mute_on_the_title_silences_every_sound_until_sound_is_on() {
        to_title();
        Program.press("option");
        Program.press("sound");
        Assert.True(mgr.sound_off);
        Assert.False(mgr.bgm_backup.activeSelf);
        // The mark taken after muting limits the later check to sounds that would have played from
        // here on: clicks, the review panel, a level start and two back keys.
        int muted = mark();
        Program.press("review");
        Program.press("back");
        Engine.frame();
        Program.press("normal");
        Engine.run(1f);
        // The first back key pauses the run and the second leaves it for the title, so the mute
        // must hold through pause and scene changes.
        Program.back();
        Program.back();
        Engine.frame();
        Assert.DoesNotContain("sound:", printed(muted));

        Assert.Equal("Title", scene);
        Program.press("option");
        Assert.True(shown("sound_state_off"));
        int on = mark();
        // On the title the sound button is now shown as sound_state_off. Pressing it unmutes at
        // once, so the title music restarts and clicks sound again.
        Program.press("sound_state_off");
        Assert.False(mgr.sound_off);
        Assert.Contains("sound: title_bgm (loop)", printed(on));
        Program.press("review");
        Assert.Contains("sound: click", printed(on));
    }

    [Fact]
    public void mute_on_the_game_over_screen_silences_the_next_run_and_unmutes_there() {
        to_level("normal");
        crash();
        Program.press("option");
        Program.press("sound");
        Assert.True(mgr.sound_off);
        Program.press("back");
        Engine.frame();
        int muted = mark();
        // The mute set on the game over screen must carry into the retried run, so neither the run
        // nor its crash prints a sound.
        Program.press("retry");
        Engine.frame();
        crash();
        Assert.DoesNotContain("sound:", printed(muted));

        Program.press("option");
        // On the game over screen the off state has its own button, sound_off, which replaces
        // sound.
        Assert.True(shown("sound_off"));
        Assert.False(shown("sound"));
        Program.press("sound_off");
        Assert.False(mgr.sound_off);
        int on = mark();
        Program.press("review");
        Assert.Contains("sound: click", printed(on));
    }

    [Fact]
    public void review_panel_opens_closes_and_accept_opens_the_store() {
        to_title();
        Program.press("option");
        Program.press("review");
        Assert.True(shown("review_pannel_core"));
        // Accept opens the store page, but the panel stays open until its exit button is pressed.
        Program.press("review_accept");
        Assert.Contains("open url: http://review-link.example/app", printed());
        Program.press("review_panel_exit");
        // The inner panel hides at once, while the outer review_panel is only checked as hidden
        // after a frame.
        Assert.False(shown("review_pannel_core"));
        Engine.frame();
        Assert.False(shown("review_panel"));
    }

    [Fact]
    public void review_panel_opens_by_itself_once_after_three_beaten_bests() {
        // The counter starts at 2, so the next beaten best makes it 3, which is the count that
        // opens the review panel.
        PlayerPrefs.SetInt("Best Renewal Count Hard", 2);
        to_level("hard");
        // Any score above the stored best, which is unset here, counts as beaten. A score of 1 is
        // enough.
        mgr.score = 1;
        crash();
        Assert.Equal(3, PlayerPrefs.GetInt("Best Renewal Count Hard"));
        Assert.True(shown("review_pannel_core"));

        Program.press("review_panel_exit");
        Program.press("retry");
        Engine.frame();
        mgr.score = 2;
        crash();
        // The counter keeps rising to 4, but the panel stays closed, so it opens only when the
        // count is exactly three.
        Assert.Equal(4, PlayerPrefs.GetInt("Best Renewal Count Hard"));
        Assert.False(shown("review_panel"));
    }

    [Fact]
    public void leaderboard_opens_after_sign_in() {
        to_title();
        Program.press("option");
        Program.press("rank");
        Assert.True(mgr.gpgs_login);
        Assert.Matches("sign-in: local player signed in\\s+leaderboard: shown", printed());
    }

    [Fact]
    public void ad_removal_answered_unpaid_changes_nothing_and_paid_greys_the_button_out() {
        to_title();
        Program.press("option");
        // While the store answers unpaid, the press only prints the answer. The key stays unset
        // and the button stays usable.
        Program.press("ad_off_restore");
        Assert.Contains("store: add_off not paid", printed());
        Assert.False(PlayerPrefs.HasKey("ADD_OFF"));
        Assert.True(find<Button>("ad_off_restore").enabled);

        // Once the store reports the item as paid, the key and the manager flag are set, and the
        // button is disabled and drawn at half alpha.
        Store.pays = true;
        Program.press("ad_off_restore");
        Engine.frame();
        Assert.True(PlayerPrefs.HasKey("ADD_OFF"));
        Assert.True(mgr.purchase_add_off);
        Assert.False(find<Button>("ad_off_restore").enabled);
        Assert.Equal(0.5f, find<Image>("ad_off_restore").alpha);
        // A disabled button does not take a press, and Program.press reports that by returning
        // false.
        Assert.False(Program.press("ad_off_restore"));
    }

    [Fact]
    public void tutorial_finishes_when_the_yellow_car_reaches_lane_two() {
        to_tutorial();
        // In the tutorial a swipe with true moves the yellow car one lane toward lane 1, from 3 to
        // 2. Reaching lane 2 finishes the tutorial.
        Program.swipe("yellow_car", true);
        Engine.run(0.5f);
        Assert.Equal(2, find<CarCtrl>("yellow_car").line);
        // The finish is stored under "Not First", and a message shows for a moment before the
        // title opens.
        Assert.True(PlayerPrefs.HasKey("Not First"));
        Assert.True(find<Image>("message_").enabled);
        // About 1.5 s after the swipe the game is on the title, with the first-login and tutorial
        // flags both cleared.
        Engine.run(1f);
        Assert.Equal("Title", scene);
        Assert.False(mgr.first_login);
        Assert.False(mgr.tutorial);
    }

    [Fact]
    public void a_swipe_moves_a_car_one_lane_but_not_past_the_edge_nor_while_it_moves() {
        to_level("normal");
        no_enemies();
        CarCtrl red = find<CarCtrl>("red_car");
        // Swipe true moves toward lane 1. The second swipe comes while the first move is still
        // running and is ignored, so the red car stops at 1 and not 0.
        Program.swipe("red_car", true);
        Program.swipe("red_car", true);
        Assert.True(red.now_moving);
        Engine.run(0.5f);
        Assert.Equal(1, red.line);
        Assert.Equal(red.line_1.x, red.transform.position.x);
        // Lane 1 is the left edge, so a further swipe toward it leaves the car there.
        Program.swipe("red_car", true);
        Engine.run(0.5f);
        Assert.Equal(1, red.line);

        // 마우스로 끌어도 같은 스와이프
        Vector3 at = Camera.main.WorldToScreenPoint(red.transform.position);
        Input.set_mouse(at);
        Engine.frame();
        Input.set_mouse(new Vector2(at.x + 20f, at.y));
        Engine.frame();
        Input.set_mouse(null);
        Engine.run(0.5f);
        Assert.Equal(2, red.line);
    }

    [Theory]
    [InlineData("normal", "yellow_car")]
    [InlineData("hard", "yellow_car")]
    [InlineData("hell", "green_car")]
    [InlineData("impossible", "blue_car")]
    public void the_right_edge_is_the_levels_last_lane(string button, string car_name) {
        to_level(button);
        // The rightmost lane of a level is spawn_point_(level + 3). Its x is read before the
        // enemies are cleared.
        float edge = GameObject.Find("spawn_point_" + (mgr.level + 3)).transform.position.x;
        no_enemies();
        CarCtrl car = find<CarCtrl>(car_name);
        // Four swipes away from lane 1 are more than any of these cars needs. Every extra swipe at
        // the edge is ignored, so each car ends on the last lane.
        for (int i = 0; i < 4; i++) {
            Program.swipe(car_name, false);
            Engine.run(0.5f);
        }
        Assert.Equal(mgr.level + 3, car.line);
        Assert.Equal(edge, car.transform.position.x);
    }

    [Theory]
    [InlineData("normal")]
    [InlineData("impossible")]
    public void enemies_spawn_in_the_levels_lanes_and_speed_up_while_the_road_has_no_gap(string button) {
        to_level(button);
        // With every car switched off, nothing can crash, so the run lasts the whole loop and
        // enemies keep spawning.
        foreach (CarCtrl car in Object.FindObjectsOfType<CarCtrl>()) {
            car.gameObject.SetActive(false);
        }
        // The x of every lane in the level, from spawn_point_1 to spawn_point_(level + 3). Each
        // enemy must sit on one of these.
        float[] lanes = Enumerable.Range(1, mgr.level + 3).Select(i => GameObject.Find("spawn_point_" + i).transform.position.x).ToArray();
        float start_speed = mgr.speed;
        EnemyPool pool = find<EnemyPool>("EnemyPool");
        // The three road tiles scroll together. Each frame, once they are sorted by y, they must
        // be one collider height apart and cover at least y -5 to 5, so no gap opens while they
        // wrap.
        Transform[] tiles = { find<Transform>("back_1"), find<Transform>("back_2"), find<Transform>("back_3") };
        float tile = find<BoxCollider2D>("back_1").size.y;
        HashSet<float> seen = new HashSet<float>();
        for (int frame = 0; frame < 12 * 60; frame++) {
            Engine.frame();
            foreach (EnemyCtrl enemy in Object.FindObjectsOfType<EnemyCtrl>()) {
                Assert.Contains(enemy.transform.position.x, lanes);
                seen.Add(enemy.transform.position.x);
            }
            float[] ys = tiles.Select(t => t.position.y).OrderBy(y => y).ToArray();
            Assert.Equal(tile, ys[1] - ys[0], 3);
            Assert.Equal(tile, ys[2] - ys[1], 3);
            Assert.True(ys[0] - tile / 2 <= -5f && ys[2] + tile / 2 >= 5f);
        }
        // More than one distinct x shows that enemies come down in more than one lane.
        Assert.True(seen.Count > 1);
        // After these 720 frames, speed has risen by exactly one step of 0.015 and the spawn
        // interval has fallen to 0.8.
        Assert.Equal(start_speed + 0.015f, mgr.speed, 4);
        Assert.Equal(0.8f, pool.create_time, 4);

        // 30 프레임에서도 같은 속도로 내려옴
        Transform road = find<Transform>("BackGround");
        Transform newest = Object.FindObjectsOfType<EnemyCtrl>().OrderBy(e => e.transform.position.y).Last().transform;
        float road_y = road.position.y, newest_y = newest.position.y;
        // At 30 frames per second, 0.5 s takes 15 frames. Road and enemy must still drop by speed
        // × 30, so movement scales with time and speed is the drop per sixtieth of a second.
        Engine.frame_rate = 30;
        Engine.run(0.5f);
        Assert.Equal(road_y - mgr.speed * 30f, road.position.y, 3);
        Assert.Equal(newest_y - mgr.speed * 30f, newest.position.y, 3);

        // 생성 간격은 0.2초에서 멈춤
        pool.level_up_time = 1f;
        Engine.run(14f);
        Assert.Equal(0.2f, pool.create_time, 4);
    }

    [Fact]
    public void an_enemy_that_reaches_the_dead_line_scores_a_point() {
        to_level("normal");
        foreach (CarCtrl car in Object.FindObjectsOfType<CarCtrl>()) {
            car.gameObject.SetActive(false);
        }
        // The loop stops at the first point, and is capped at 600 frames so that a run that never
        // scores fails here instead of running on.
        for (int frame = 0; frame < 600 && mgr.score == 0; frame++) {
            Engine.frame();
        }
        Assert.Equal(1, mgr.score);
        Assert.Equal("1", text("backup_score_disp"));
    }

    [Theory]
    [InlineData(0, 5, "5", true)]
    [InlineData(9, 5, "9", false)]
    public void a_crash_ends_the_run_on_the_game_over_screen(int stored_best, int score, string best_shown, bool beaten) {
        // Row one has a stored best of 0 beaten by 5: it shows 5, flags a new best and sets the
        // counter to 1. Row two keeps the best of 9 against 5: it shows 9 and leaves the counter
        // at 0.
        PlayerPrefs.SetInt("Normal Best", stored_best);
        to_level("normal");
        mgr.score = score;
        // Swiping the red car away from lane 1 crashes it, which sets game_over at once and shows
        // the crash effect.
        Program.swipe("red_car", false);
        Engine.run(0.5f);
        Assert.True(mgr.game_over);
        Assert.True(shown("crash_effect"));
        Assert.False(shown("game_over_ui"));
        // The game over panel appears only after 1.2 s in all, when game_set follows game_over and
        // the crashed car is hidden.
        Engine.run(0.7f);
        Assert.True(mgr.game_set);
        Assert.False(shown("red_car"));
        Assert.True(shown("game_over_panel"));
        Assert.Equal("5", text("backup_game_over_score_disp"));
        Assert.Equal(best_shown, text("best_score_disp"));
        Assert.Equal(beaten, find<Text>("new_best_info").enabled);
        // The stored best becomes the larger of the old best and the score.
        Assert.Equal(stored_best > score ? stored_best : score, PlayerPrefs.GetInt("Normal Best"));
        Assert.Equal(beaten ? 1 : 0, PlayerPrefs.GetInt("Best Renewal Count Normal"));
    }

    [Fact]
    public void the_best_of_a_run_is_on_the_title_at_the_next_start() {
        to_level("hell");
        mgr.score = 12;
        crash();
        // After the reset only stored data is left, so the Hell best of 12 must come from what the
        // crash saved.
        Engine.reset();
        to_title();
        Assert.Equal("12", text("hell_best"));
    }

    [Fact]
    public void pause_freezes_the_run_and_resumes_after_a_three_second_countdown() {
        to_level("normal");
        Engine.run(1.5f);
        Program.press("pause_button");
        // Pausing sets the time scale to 0 and stops the engine loop, so 2 s later the road has
        // not moved.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(shown("pause_ui"));
        Assert.False(shown("engine_loop"));
        float y = find<Transform>("BackGround").position.y;
        Engine.run(2f);
        Assert.Equal(y, find<Transform>("BackGround").position.y);

        // The countdown shows 2 after 1 s and 1 after 2 s. timescale_state stays true until the
        // third second has passed, and then the run goes on.
        Program.press("pause_off_button");
        Engine.run(1f);
        Assert.Equal("2", text("pause_off_second"));
        Engine.run(1f);
        Assert.Equal("1", text("pause_off_second"));
        Assert.True(mgr.timescale_state);
        Engine.run(1f);
        Assert.False(mgr.timescale_state);
        Assert.False(shown("pause_ui"));
        Assert.True(shown("engine_loop"));
        Assert.True(find<Transform>("BackGround").position.y < y);
    }

    [Fact]
    public void the_back_key_pauses_and_during_a_pause_goes_to_the_title() {
        to_level("hard");
        // The first back key pauses and sets timescale_state. The second, during the pause, leaves
        // for the title with time scale 1 and level 0.
        Program.back();
        Assert.True(mgr.timescale_state);
        Program.back();
        Engine.frame();
        Assert.Equal("Title", scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, mgr.level);
    }

    [Theory]
    [InlineData("retry", "Hard")]
    [InlineData("back_home", "Title")]
    [InlineData("tutorial", "Tutorial")]
    public void game_over_buttons_lead_to_their_scenes(string button, string next_scene) {
        to_level("hard");
        // Speed is raised to 0.5 before the crash, so a retry that kept the old value would fail
        // the 0.12 check for Hard.
        mgr.speed = 0.5f;
        crash();
        // The tutorial button is reached through the options panel of the game over screen, so
        // that panel is opened first.
        if (button == "tutorial") {
            Program.press("option");
        }
        Program.press(button);
        Engine.frame();
        Assert.Equal(next_scene, scene);
        Assert.False(mgr.game_over);
        Assert.False(mgr.game_set);
        if (button == "retry") {
            // A retry restarts Hard from scratch: level speed 0.12, score 0 and display "0".
            Assert.Equal(0.12f, mgr.speed);
            Assert.Equal(0, mgr.score);
            Assert.Equal("0", text("backup_score_disp"));
        }
    }

    [Fact]
    public void game_over_share_options_and_leaderboard() {
        to_level("impossible");
        mgr.score = 3;
        crash();
        Program.press("share");
        Assert.Contains("share: I scored 3 in Impossible mode!", printed());
        Program.press("option");
        Assert.True(shown("option_panel"));
        Assert.False(shown("game_over_panel"));
        Program.press("rank");
        Assert.Matches("sign-in: local player signed in\\s+leaderboard: shown", printed());
        Program.back();
        Engine.frame();
        Assert.True(shown("game_over_panel"));
        Assert.False(shown("option_panel"));
    }

    [Fact]
    public void continue_brings_back_score_speed_and_spawn_time_once_a_run() {
        to_level("hell");
        // The spawn interval, score and speed are all set away from Hell's start values, so the
        // continue must restore each one from the crashed run.
        find<EnemyPool>("EnemyPool").create_time = 0.6f;
        mgr.score = 8;
        mgr.speed = 0.2f;
        crash();
        // The continue plays a rewarded video. The run goes on after the same three-second
        // countdown that ends a pause.
        Program.press("continue_");
        Assert.Contains("ad: rewarded video played to its end", printed());
        Engine.frame();
        Assert.Equal("Hell", scene);
        Assert.Equal(8, mgr.score);
        Assert.Equal("8", text("backup_score_disp"));
        Assert.Equal(0.2f, mgr.speed);
        Assert.Equal(0.6f, find<EnemyPool>("EnemyPool").create_time);
        Assert.True(mgr.timescale_state);
        Engine.run(3f);
        Assert.False(mgr.timescale_state);

        crash();
        // In the same run the second game over disables continue. The whole log holds one video,
        // so Split gives two parts.
        Assert.False(find<Button>("continue_").enabled);
        Assert.False(Program.press("continue_"));
        Assert.Equal(2, printed().Split("ad: rewarded video").Length);
    }

    [Fact]
    public void continue_is_hidden_when_the_video_is_closed_early_or_time_runs_out() {
        english();
        to_level("normal_eng");
        crash();
        // Closing the video early hides both the continue timer and its button, and the scene
        // stays on Normal.
        RewardedVideo.closes_early = true;
        Program.press("continue__eng");
        Assert.False(find<Text>("continue_time_disp_eng").enabled);
        Assert.False(find<Button>("continue__eng").enabled);
        Assert.Equal("Normal", scene);

        Program.press("retry_eng");
        Engine.frame();
        crash();
        // The continue timer shows 9 after 0.95 s and 8 after 1.9 s. After 9.5 s in all, the timer
        // and button are gone.
        Engine.run(0.95f);
        Assert.Equal("9", text("continue_time_disp_eng"));
        Engine.run(0.95f);
        Assert.Equal("8", text("continue_time_disp_eng"));
        Engine.run(8 * 0.95f);
        Assert.False(find<Text>("continue_time_disp_eng").enabled);
        Assert.False(find<Button>("continue__eng").enabled);
    }

    [Fact]
    public void a_retry_after_a_continued_run_gets_its_own_continue() {
        to_level("impossible");
        crash();
        Program.press("continue_");
        // 3.1 s covers the countdown after the continue, so the run is live again before it
        // crashes a second time.
        Engine.run(3.1f);
        crash();
        Program.press("retry");
        Engine.frame();
        // The retry starts a new run, so its continue works again even though the previous run had
        // used one.
        mgr.score = 5;
        crash();
        Program.press("continue_");
        Engine.frame();
        Assert.Equal("Impossible", scene);
        Assert.False(shown("game_over_ui"));
        Assert.Equal(5, mgr.score);
    }

    [Fact]
    public void the_crash_effect_stops_after_its_duration() {
        to_level("normal");
        crash();
        ParticleSystem effect = find<ParticleSystem>("backup_crash_effect");
        Assert.True(effect.isPlaying);
        // The effect is still playing at 2.3 s and stopped by 2.6 s, so its duration lies between
        // the two.
        Engine.run(2.3f);
        Assert.True(effect.isPlaying);
        Engine.run(0.3f);
        Assert.False(effect.isPlaying);
    }
}
