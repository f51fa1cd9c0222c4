/*
 * Moves one car sideways between up to seven fixed lane positions in response to swipes.
 * SwipeSensor calls line_swipe, which checks the edge lanes and sets move_left or move_right. Each
 * Update then steps the car toward the neighbouring lane with MoveTowards. When the car arrives,
 * or when change_time runs out, a line_N_check places it on that lane, sets line and stop, and
 * rearms the animation trigger. How far right a car may go depends on GameMgr level: level 1
 * allows lanes up to 4 and level 4 allows lanes up to 7. After game over, clearing move_plus
 * freezes movement, and the car is deactivated whenever game_set is true.
 */
using UnityEngine;

public class CarCtrl : MonoBehaviour
{

    /// <summary>
    /// Makes the move animation trigger fire once per lane change; each line_N_check clears it when
    /// the move ends.
    /// </summary>
    bool anim_play;
    /// <summary>
    /// True while a lane change is running; SwipeSensor ignores presses on a car while this is set.
    /// </summary>
    public bool now_moving;
    /// <summary>
    /// Seconds spent in the current lane change. It is compared with change_time and reset to 0
    /// when the move ends.
    /// </summary>
    public float time_save;
    /// <summary>
    /// Set when a move ends and cleared by line_swipe. move_left and move_right stay set after
    /// arrival, so this flag alone keeps the car from moving again until the next swipe.
    /// </summary>
    public bool stop;
    public bool move_left;
    public bool move_right;
    bool swipe_possible = true;//스와이프 가능한지
    /// <summary>
    /// Once this is false, car_swipe does nothing, so the car stays wherever it was when the run
    /// ended.
    /// </summary>
    public bool move_plus = true;

    /// <summary>
    /// swipe_possible_check refuses a right swipe when line equals this value.
    /// </summary>
    public int last_line;//drastic 라인에서 이용하기 위함
    public int line;//현재 차선
    /// <summary>
    /// Distance moved toward the target lane in each frame. MoveTowards never overshoots, so the
    /// car lands exactly on the lane's x, which the equality test in line_N_check relies on.
    /// </summary>
    public float step;
    /// <summary>
    /// Time limit for one lane change; once time_save reaches it, the matching line_N_check jumps
    /// the car to the lane.
    /// </summary>
    public float change_time;

    public GameObject crash_effect;
    public GameObject zb_effect;

    /// <summary>
    /// Target positions for lanes 1 to 7. The move heads for the whole vector, so a lane's y value
    /// matters as well as its x.
    /// </summary>
    public Vector2 line_1;
    public Vector2 line_2;
    public Vector2 line_3;
    public Vector2 line_4;
    public Vector2 line_5;
    public Vector2 line_6;
    public Vector2 line_7;

    private void Update()
    {
        // Runs first on every frame; it sets the active state from game_set and advances any lane
        // change in progress.
        sustained_check();
        if (GameMgr.instance.game_over)
        {
            // On level 1, clearing move_plus waits 0.025 s, so a car already moving travels a few
            // more frames. Higher levels freeze the car at once. The Invoke is queued again on
            // each frame while game_over holds.
            if (GameMgr.instance.level == 1)
            {
                Invoke("move_plus_false", 0.025f);
            }
            else if (GameMgr.instance.level > 1)
            {
                move_plus_false();
            }
        }
        // Outside the tutorial, zb_effect shows only while a voice is playing and the run is not
        // over.
        if (!GameMgr.instance.tutorial)
        {
            if (GameMgr.instance.voice_playing && !GameMgr.instance.game_over)
            {
                zb_effect.SetActive(true);
            }
            else
            {
                zb_effect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Direction 1 means left and 2 means right. Any other value leaves swipe_possible as it was
    /// and matches no case below.
    /// </summary>
    public void line_swipe(int direction)
    {
        swipe_possible_check(direction);
        if (swipe_possible)
        {
            GameMgr.instance.last_move_car = this.gameObject;//나중에 3라인에서 충돌시 이놈이 맨 마지막 죽저
            // Clearing stop lets sustained_check call car_swipe again from the next Update.
            stop = false;
            switch (direction)
            {
                case 1://왼쪽 스와이프
                    car_left_moving();
                    break;

                case 2://오른쪽 스와이프
                    car_right_moving();
                    break;
            }
        }
    }
    /// <summary>
    /// Called at the start of every Update.
    /// </summary>
    void sustained_check()
    {
        if (GameMgr.instance.game_set)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        // The movement itself happens only after a swipe has cleared stop and set a direction.
        if (!stop)
        {
            if (move_left || move_right)
            {
                car_swipe();
            }
        }
    }
    void car_swipe()
    {
        if (move_plus)
        {
            if (move_left && !stop)
            {
                if (!anim_play)
                {
                    anim_play = true;
                    GetComponent<Animator>().SetTrigger("moveLeft");
                }
                // Lane 1 has no case here, and car_left_moving never starts a left move from lane
                // 1.
                switch (line)
                {
                    case 2:
                        {
                            now_moving = true;
                            time_save += Time.deltaTime;
                            transform.position = Vector2.MoveTowards(transform.position, line_1, step);
                            line_1_check();
                            break;
                        }
                    case 3:
                        {
                            now_moving = true;
                            time_save += Time.deltaTime;
                            transform.position = Vector2.MoveTowards(transform.position, line_2, step);
                            line_2_check();
                            break;
                        }
                    case 4:
                        {
                            now_moving = true;
                            time_save += Time.deltaTime;
                            transform.position = Vector2.MoveTowards(transform.position, line_3, step);
                            line_3_check();
                            break;
                        }
                    case 5:
                        {
                            now_moving = true;
                            time_save += Time.deltaTime;
                            transform.position = Vector2.MoveTowards(transform.position, line_4, step);
                            line_4_check();
                            break;
                        }
                    case 6:
                        {
                            now_moving = true;
                            time_save += Time.deltaTime;
                            transform.position = Vector2.MoveTowards(transform.position, line_5, step);
                            line_5_check();
                            break;
                        }
                    case 7:
                        {
                            now_moving = true;
                            time_save += Time.deltaTime;
                            transform.position = Vector2.MoveTowards(transform.position, line_6, step);
                            line_6_check();
                            break;
                        }
                }
            }
            else if (move_right && !stop)
            {
                if (!anim_play)
                {
                    anim_play = true;
                    GetComponent<Animator>().SetTrigger("moveRight");
                }
                // Right moves happen only outside the tutorial.
                if (!GameMgr.instance.tutorial)
                {
                    switch (line)
                    {
                        case 1:
                            {
                                now_moving = true;
                                time_save += Time.deltaTime;
                                transform.position = Vector2.MoveTowards(transform.position, line_2, step);
                                line_2_check();
                                break;
                            }
                        case 2:
                            {
                                now_moving = true;
                                time_save += Time.deltaTime;
                                transform.position = Vector2.MoveTowards(transform.position, line_3, step);
                                line_3_check();
                                break;
                            }
                        case 3:
                            {
                                now_moving = true;
                                time_save += Time.deltaTime;
                                transform.position = Vector2.MoveTowards(transform.position, line_4, step);
                                line_4_check();
                                break;
                            }
                        // Moves into lanes 5 to 7 go through a level check: lane 5 needs level 2
                        // or higher, lane 6 needs level 3 and lane 7 needs level 4. now_moving is
                        // set inside these helpers, and only when the level allows the move.
                        case 4:
                            {
                                time_save += Time.deltaTime;
                                hard_level_move();
                                break;
                            }
                        case 5:
                            {
                                time_save += Time.deltaTime;
                                hell_level_move();
                                break;
                            }
                        case 6:
                            {
                                time_save += Time.deltaTime;
                                impossible_level_move();
                                break;
                            }
                    }
                }
            }
        }
    }
    void car_left_moving()
    {
        if (line != 1)//1번 라인이 아닌경우
        {
            move_right = false;
            move_left = true;
        }
    }
    /// <summary>
    /// The rightmost lane is the level plus 3, so level 2 stops at lane 5. A level outside 1 to 4
    /// never starts a right move.
    /// </summary>
    void car_right_moving()
    {
        if (GameMgr.instance.level == 1)
        {
            if (line != 4)//1라인 모드인 경우 4번 라인이 아닌경우
            {
                move_left = false;
                move_right = true;
            }
        }
        else if (GameMgr.instance.level == 2)
        {
            if (line != 5)//2라인 모드인 경우 5번 라인이 아닌경우
            {
                move_left = false;
                move_right = true;
            }
        }
        else if (GameMgr.instance.level == 3)
        {
            if (line != 6)//3라인 모드인 경우 6번 라인이 아닌경우
            {
                move_left = false;
                move_right = true;
            }
        }
        else if (GameMgr.instance.level == 4)
        {
            if (line != 7)//4라인 모드인 경우 7번 라인이 아닌경우
            {
                move_left = false;
                move_right = true;
            }
        }
    }

    /// <summary>
    /// Ends a move into lane 1, either when the car's x matches exactly or when change_time has run
    /// out. Both paths reset time_save, set stop and line, rearm anim_play and clear now_moving.
    /// line_2_check to line_7_check do the same for their own lanes.
    /// </summary>
    void line_1_check()
    {
        if (transform.position.x == line_1.x)
        {
            time_save = 0;
            stop = true;
            line = 1;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_1.x, line_1.y);
            stop = true;
            line = 1;
            anim_play = false;
            now_moving = false;
        }
    }
    void line_2_check()
    {
        if (transform.position.x == line_2.x)
        {
            time_save = 0;
            stop = true;
            line = 2;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_2.x, line_2.y);
            stop = true;
            line = 2;
            anim_play = false;
            now_moving = false;
        }
    }
    void line_3_check()
    {
        if (transform.position.x == line_3.x)
        {
            time_save = 0;
            stop = true;
            line = 3;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_3.x, line_3.y);
            stop = true;
            line = 3;
            anim_play = false;
            now_moving = false;
        }
    }
    void line_4_check()
    {
        if (transform.position.x == line_4.x)
        {
            time_save = 0;
            stop = true;
            line = 4;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_4.x, line_4.y);
            stop = true;
            line = 4;
            anim_play = false;
            now_moving = false;
        }
    }
    void line_5_check()
    {
        if (transform.position.x == line_5.x)
        {
            time_save = 0;
            stop = true;
            line = 5;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_5.x, line_5.y);
            stop = true;
            line = 5;
            anim_play = false;
            now_moving = false;
        }
    }
    void line_6_check()
    {
        if (transform.position.x == line_6.x)
        {
            time_save = 0;
            stop = true;
            line = 6;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_6.x, line_6.y);
            stop = true;
            line = 6;
            anim_play = false;
            now_moving = false;
        }
    }
    void line_7_check()
    {
        if (transform.position.x == line_7.x)
        {
            time_save = 0;
            stop = true;
            line = 7;
            anim_play = false;
            now_moving = false;
        }
        else if (time_save >= change_time)
        {
            time_save = 0;
            transform.position = new Vector2(line_7.x, line_7.y);
            stop = true;
            line = 7;
            anim_play = false;
            now_moving = false;
        }
    }
    /// <summary>
    /// The car leaves lane 4 for lane 5 only at level 2 or higher; at level 1 the call moves
    /// nothing.
    /// </summary>
    void hard_level_move()
    {
        if (GameMgr.instance.level >= 2)
        {
            now_moving = true;
            transform.position = Vector2.MoveTowards(transform.position, line_5, step);
            line_5_check();
        }
    }
    /// <summary>
    /// Same as the lane 5 move, but for lane 6, which needs level 3 or higher.
    /// </summary>
    void hell_level_move()
    {
        if (GameMgr.instance.level >= 3)
        {
            now_moving = true;
            transform.position = Vector2.MoveTowards(transform.position, line_6, step);
            line_6_check();
        }
    }
    /// <summary>
    /// Same again for lane 7, which needs level 4.
    /// </summary>
    void impossible_level_move()
    {
        if (GameMgr.instance.level >= 4)
        {
            now_moving = true;
            transform.position = Vector2.MoveTowards(transform.position, line_7, step);
            line_7_check();
        }
    }
    /// <summary>
    /// Sets swipe_possible from direction and line. Any direction other than 1 or 2 keeps the
    /// previous value.
    /// </summary>
    void swipe_possible_check(int direction)
    {
        if (direction == 1)
        {
            if (line == 1)//왼쪽 스와이프라면 라인이 1일땐 스와이프 못함
            {
                swipe_possible = false;
            }
            else
            {
                swipe_possible = true;
            }
        }
        if (direction == 2)
        {
            if (line == last_line)//오른쪽 스와이프라면 마지막 라인일떈 스와이프 못함
            {
                swipe_possible = false;
            }
            else
            {
                swipe_possible = true;
            }
        }
    }

    /// <summary>
    /// Update calls this both directly and through Invoke by its name, so renaming it breaks the
    /// delayed call on level 1.
    /// </summary>
    void move_plus_false()
    {
        move_plus = false;
    }
}
