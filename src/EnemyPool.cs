/*
 * Keeps a fixed pool of enemy objects and reuses them in turn. Start creates max_enemy inactive
 * copies of enemy_prefab and starts two coroutines. enemy_spawn places the next pool entry at a
 * random spawn point on a lane open for the current level, then activates it. level_up shortens
 * create_time and raises GameMgr speed. While timescale_state is set, both coroutines skip their
 * work but keep waiting. An enemy deactivates itself when it reaches the Dead Line, and the pool
 * reuses it on a later turn.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;


public class EnemyPool : MonoBehaviour
{
    /// <summary>
    /// Lane picked for the current spawn, from 1 to 7.
    /// </summary>
    int spawn_line;

    public BackGroundRoll back_ground_roll;

    public float level_up_time;//난이도 시간
    /// <summary>
    /// Seconds between spawns; level_up lowers it step by step to a floor of 0.2.
    /// </summary>
    public float create_time;

    public GameObject enemy_prefab;
    public GameObject spawn_point_1;
    public GameObject spawn_point_2;
    public GameObject spawn_point_3;
    public GameObject spawn_point_4;
    public GameObject spawn_point_5;
    public GameObject spawn_point_6;
    public GameObject spawn_point_7;

    /// <summary>
    /// Next pool entry to reuse; it wraps back to 0 when it reaches max_enemy.
    /// </summary>
    public int index;
    /// <summary>
    /// Pool size, read once in Start. It must be at least 1, because enemy_spawn indexes the list
    /// with index.
    /// </summary>
    public int max_enemy;

    /// <summary>
    /// Filled once in Start; no entries are added or removed after that.
    /// </summary>
    public List<GameObject> enemys = new List<GameObject>();
    private void Start()
    {
        
        for (int i = 0; i < max_enemy; i++)
        {
            GameObject enemy = Instantiate(enemy_prefab);

            enemy.name = "enemy_" + i.ToString();

            // Copies start inactive, so nothing falls until enemy_spawn places it.
            enemy.SetActive(false);

            enemys.Add(enemy);
        }

        // Both coroutines are started by name, so their method names must not change.
        StartCoroutine("enemy_spawn");
        StartCoroutine("level_up");
    }
    /// <summary>
    /// Runs for the life of the component. The wait comes first, so the first enemy appears
    /// create_time seconds after Start.
    /// </summary>
    private IEnumerator enemy_spawn()
    {
        while (true)
        {
            yield return new WaitForSeconds(create_time);
            // While paused, the wait still passes but nothing is placed and index stays the same.
            if (!GameMgr.instance.timescale_state)
            {
                if (GameMgr.instance.level == 1)
                {
                    // Random.Range with integers excludes the upper bound, so this picks lanes 1
                    // to 4. Levels 2, 3 and 4 pick from 1 to 5, 1 to 6 and 1 to 7, which are the
                    // same lanes CarCtrl lets a car reach at each level.
                    spawn_line = Random.Range(1, 5);

                    switch(spawn_line)
                    {
                        case 1:
                            {
                                enemys[index].transform.position = spawn_point_1.transform.position;
                                break;
                            }
                        case 2:
                            {
                                enemys[index].transform.position = spawn_point_2.transform.position;
                                break;
                            }
                        case 3:
                            {
                                enemys[index].transform.position= spawn_point_3.transform.position;
                                break;
                            }
                        case 4:
                            {
                                enemys[index].transform.position = spawn_point_4.transform.position;
                                break;
                            }
                    }
                }
                else if (GameMgr.instance.level == 2)
                {
                    spawn_line = Random.Range(1, 6);

                    switch (spawn_line)
                    {
                        case 1:
                            {
                                enemys[index].transform.position = spawn_point_1.transform.position;
                                break;
                            }
                        case 2:
                            {
                                enemys[index].transform.position = spawn_point_2.transform.position;
                                break;
                            }
                        case 3:
                            {
                                enemys[index].transform.position = spawn_point_3.transform.position;
                                break;
                            }
                        case 4:
                            {
                                enemys[index].transform.position = spawn_point_4.transform.position;
                                break;
                            }
                        case 5:
                            {
                                enemys[index].transform.position = spawn_point_5.transform.position;
                                break;
                            }
                    }
                }
                else if (GameMgr.instance.level == 3)
                {
                    spawn_line = Random.Range(1, 7);

                    switch (spawn_line)
                    {
                        case 1:
                            {
                                enemys[index].transform.position = spawn_point_1.transform.position;
                                break;
                            }
                        case 2:
                            {
                                enemys[index].transform.position = spawn_point_2.transform.position;
                                break;
                            }
                        case 3:
                            {
                                enemys[index].transform.position = spawn_point_3.transform.position;
                                break;
                            }
                        case 4:
                            {
                                enemys[index].transform.position = spawn_point_4.transform.position;
                                break;
                            }
                        case 5:
                            {
                                enemys[index].transform.position = spawn_point_5.transform.position;
                                break;
                            }
                        case 6:
                            {
                                enemys[index].transform.position = spawn_point_6.transform.position;
                                break;
                            }
                    }
                }
                else if (GameMgr.instance.level == 4)
                {
                    spawn_line = Random.Range(1, 8);

                    switch (spawn_line)
                    {
                        case 1:
                            {
                                enemys[index].transform.position = spawn_point_1.transform.position;
                                break;
                            }
                        case 2:
                            {
                                enemys[index].transform.position = spawn_point_2.transform.position;
                                break;
                            }
                        case 3:
                            {
                                enemys[index].transform.position = spawn_point_3.transform.position;
                                break;
                            }
                        case 4:
                            {
                                enemys[index].transform.position = spawn_point_4.transform.position;
                                break;
                            }
                        case 5:
                            {
                                enemys[index].transform.position = spawn_point_5.transform.position;
                                break;
                            }
                        case 6:
                            {
                                enemys[index].transform.position = spawn_point_6.transform.position;
                                break;
                            }
                        case 7:
                            {
                                enemys[index].transform.position = spawn_point_7.transform.position;
                                break;
                            }
                    }
                }
                // The entry at index is reused whether it is active or not. For example, with
                // max_enemy 10 and create_time 0.5, each entry is reused every 5 s.
                enemys[index].SetActive(true);
                index++;

                // With max_enemy 3, index runs 0, 1, 2, 0, and so on.
                if (index >= max_enemy)
                {
                    index = 0;
                }
            }
        }
    }
    /// <summary>
    /// Every level_up_time seconds, spawning speeds up by 0.2 s, down to 0.2 s, and speed rises by
    /// 0.015.
    /// </summary>
    private IEnumerator level_up()
    {
        while (true)
        {
            yield return new WaitForSeconds(level_up_time);
            // Nothing speeds up while paused or after game over, but the loop keeps waiting.
            if (!GameMgr.instance.timescale_state)
            {
                if (!GameMgr.instance.game_over)
                {
                    // Stops at 0.2 s, so enemies never spawn every frame.
                    create_time = Mathf.Max(create_time - 0.2f, 0.2f);
                    // speed lives in GameMgr, so each EnemyCtrl and BackGroundRoll use the new
                    // value on the next frame. Example: starting from create_time 1.0, it goes to
                    // about 0.8, 0.6, 0.4 and 0.2, then holds at 0.2.
                    GameMgr.instance.speed += 0.015f;
                }

            }
        }
    }
} 
