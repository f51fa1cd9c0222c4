// The rules that the jobs rest on: touches, car moves, crashes, sounds, pause and speed, the score's
// display across runs.
using UnityEngine;
using Xunit;

public class RuleTests : Game {

    [Fact]
    public void a_touch_on_one_car_switches_the_others_off_until_it_lifts() {
        to_level("hell");
        Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find("red_car").transform.position);
        // Touching the red car disables the colliders of the other cars, so one touch cannot drag
        // more than one car. Lifting the touch enables them again.
        Input.set_touch(at);
        Engine.frame();
        Assert.False(find<BoxCollider2D>("yellow_car").enabled);
        Assert.False(find<BoxCollider2D>("green_car").enabled);
        Assert.True(find<BoxCollider2D>("red_car").enabled);
        Input.set_touch(null);
        Engine.frame();
        Assert.True(find<BoxCollider2D>("yellow_car").enabled);
        Assert.True(find<BoxCollider2D>("green_car").enabled);
    }

    [Fact]
    public void swipes_are_ignored_during_a_pause_and_right_swipes_in_the_tutorial() {
        to_tutorial();
        // In the tutorial, swipes away from lane 1 are ignored, so the yellow car stays on lane 3
        // and the tutorial does not complete.
        Program.swipe("yellow_car", false);
        Engine.run(0.5f);
        Assert.Equal(3, find<CarCtrl>("yellow_car").line);
        Assert.False(mgr.tuto_complete);

        Engine.reset();
        to_level("normal");
        Program.press("pause_button");
        // During a pause the swipe is ignored and the red car stays on lane 2.
        Program.swipe("red_car", true);
        Engine.run(0.5f);
        Assert.Equal(2, find<CarCtrl>("red_car").line);
    }

    [Fact]
    public void a_move_that_runs_past_its_time_snaps_to_the_lane() {
        to_level("normal");
        CarCtrl red = find<CarCtrl>("red_car");
        // With a tiny step the car barely moves, so it is still on lane 2 at 0.2 s. By 0.4 s the
        // move has run past its time and the car snaps to lane 1's x and stops moving.
        red.step = 0.001f;
        Program.swipe("red_car", true);
        Engine.run(0.2f);
        Assert.Equal(2, red.line);
        Engine.run(0.2f);
        Assert.Equal(1, red.line);
        Assert.Equal(red.line_1.x, red.transform.position.x);
        Assert.False(red.now_moving);
    }

    [Fact]
    public void an_enemy_that_hits_a_car_ends_the_run_with_the_effect_at_that_car() {
        to_level("normal");
        EnemyPool pool = find<EnemyPool>("EnemyPool");
        no_enemies();
        GameObject yellow = GameObject.Find("yellow_car");
        GameObject enemy = pool.enemys[0];
        // The one enemy is placed in the yellow car's lane at y 0. Its hit ends the run and makes
        // yellow the last moved car.
        enemy.transform.position = new Vector3(yellow.transform.position.x, 0f, 0f);
        enemy.SetActive(true);
        Engine.run(1f);
        Assert.True(mgr.game_over);
        Assert.Same(yellow, mgr.last_move_car);
        Engine.run(1f);
        // The crash effect is placed at the x of the car that was hit, and the enemy that hit it
        // is hidden.
        Assert.Equal(yellow.transform.position.x, GameObject.Find("backup_crash_effect").transform.position.x);
        Assert.False(shown("enemy_0"));
    }

    [Fact]
    public void game_over_cuts_the_engine_and_voices_but_not_the_crash() {
        to_level("normal");
        Assert.True(shown("voice_start"));
        Program.swipe("red_car", false);
        // Within 0.2 s of the crash the engine loop and the start voice stop, while the crash
        // sound and the game over voice are shown.
        Engine.run(0.2f);
        Assert.False(shown("engine_loop"));
        Assert.False(shown("voice_start"));
        Assert.True(shown("crash"));
        Assert.True(shown("voice_game_over"));
    }

    [Fact]
    public void the_title_music_is_never_played_twice() {
        to_tutorial();
        Assert.True(shown("title_bgm"));
        Program.swipe("yellow_car", true);
        Engine.run(2f);
        Assert.Equal("Title", scene);
        // Going from the tutorial to the title must leave exactly one object tagged BGM, so the
        // title music is not started again.
        Assert.Single(GameObject.FindGameObjectsWithTag("BGM"));
    }

    [Fact]
    public void the_effect_of_a_voice_shows_while_it_plays() {
        to_level("normal");
        Engine.frame();
        Assert.True(shown("zb_effect"));
        Engine.run(1.5f);
        Assert.False(shown("zb_effect"));
    }

    [Fact]
    public void the_speed_stays_while_paused_and_after_a_crash() {
        to_level("hard");
        Program.press("pause_button");
        // 11 s spent paused, or after a crash, leave Hard's speed at 0.12, while 12 s of running
        // raise it by 0.015.
        Engine.run(11f);
        Assert.Equal(0.12f, mgr.speed);
        Program.press("pause_off_button");
        Engine.run(3f);
        crash();
        Engine.run(11f);
        Assert.Equal(0.12f, mgr.speed);
    }

    [Fact]
    public void the_back_key_does_not_leave_during_the_countdown() {
        to_level("normal");
        Program.press("pause_button");
        Program.press("pause_off_button");
        // A back key during the countdown neither pauses nor leaves, and the scene stays Normal.
        Program.back();
        Engine.frame();
        Assert.Equal("Normal", scene);
    }

    [Fact]
    public void after_a_retry_points_show_on_the_new_run() {
        to_level("normal");
        crash();
        Program.press("retry");
        Engine.frame();
        foreach (CarCtrl car in Object.FindObjectsOfType<CarCtrl>()) {
            car.gameObject.SetActive(false);
        }
        // The score display of the retried run must show the first point scored after the retry.
        for (int frame = 0; frame < 600 && mgr.score == 0; frame++) {
            Engine.frame();
        }
        Assert.Equal("1", text("backup_score_disp"));
    }
}
