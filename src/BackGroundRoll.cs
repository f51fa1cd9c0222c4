/*
 * Scrolls the whole background down on each frame the game is not paused. Each call to swap lifts
 * one of three pieces above the others, so the strip keeps repeating. swap_count cycles 1, 2, 3,
 * 1, so the pieces move in the order back_3, back_2, back_1. Each step disables the collider of
 * the piece moved one step earlier and enables the collider on the piece just moved.
 */
using UnityEngine;

public class BackGroundRoll : MonoBehaviour
{
    /// <summary>
    /// Starts at 0, and swap_count_check raises it before it is read, so the first swap runs case
    /// 1.
    /// </summary>
    int swap_count;
    public GameObject back_1;
    public GameObject back_2;
    public GameObject back_3;
    
    private void Update()
    {
        if (!GameMgr.instance.timescale_state)
        {
            // speed is a distance per sixtieth of a second, so scrolling keeps its pace at any
            // frame rate.
            this.transform.Translate(0f, -GameMgr.instance.speed * 60f * Time.deltaTime, 0f);
        }
    }
    public void swap()
    {
        swap_count_check();
        // Example: a second call finds swap_count 2, so it disables back_3's collider, enables
        // back_2's collider and lifts back_2.
        switch (swap_count)
        {
            case 1:
                {
                    back_1.GetComponent<Collider2D>().enabled = false;
                    back_3.GetComponent<Collider2D>().enabled = true;
                    // Level 1 uses its own lift distance, and every other level uses the distance
                    // in the else branch.
                    if (GameMgr.instance.level == 1)
                    {
                        back_3.transform.Translate(0f, 30.02714f, 0f);
                    }
                    else
                    {
                        back_3.transform.Translate(0f, 29.5f, 0f);
                    }

                    break;
                }
            case 2:
                {
                    back_3.GetComponent<Collider2D>().enabled = false;
                    back_2.GetComponent<Collider2D>().enabled = true;
                    if (GameMgr.instance.level == 1)
                    {
                        back_2.transform.Translate(0f, 30.02714f, 0f);
                    }
                    else
                    {
                        back_2.transform.Translate(0f, 29.5f, 0f);
                    }
                    break;
                }
            case 3:
                {
                    back_2.GetComponent<Collider2D>().enabled = false;
                    back_1.GetComponent<Collider2D>().enabled = true;
                    if (GameMgr.instance.level == 1)
                    {
                        back_1.transform.Translate(0f, 30.02714f, 0f);
                    }
                    else
                    {
                        back_1.transform.Translate(0f, 29.5f, 0f);
                    }
                    break;
                }
            // swap_count_check keeps the count between 1 and 3, so this branch is not taken.
            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Wraps 3 back to 1, giving the sequence 1, 2, 3, 1, 2, and so on.
    /// </summary>
    void swap_count_check()
    {
        swap_count++;
        if(swap_count > 3)
        {
            swap_count = 1;
        }
    }

}
