/*
 * Ends the run when this car's core trigger meets an enemy or any of the four coloured core tags,
 * and plays the crash sounds only once per run. An enemy hit also records the parent CarCtrl's
 * object in GameMgr.
 */
using UnityEngine;

public class CarCoreline : MonoBehaviour
{
    public string car_name;
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Enemy")
        {
            sound_crash_play();
            GameMgr.instance.last_move_car = GetComponentInParent<CarCtrl>().gameObject;//죽을 때 마지막 움직였던 차
            GameMgr.instance.game_over = true;
        }
        else if (coll.tag == "RCC")//red core color
        {
            sound_crash_play();
            GameMgr.instance.game_over = true;
        }
        else if (coll.tag == "YCC")//yellow core color
        {
            sound_crash_play();
            GameMgr.instance.game_over = true;
        }
        else if (coll.tag == "GCC")//green core color
        {
            sound_crash_play();
            GameMgr.instance.game_over = true;
        }
        else if (coll.tag == "BCC")//blue core color
        {
            sound_crash_play();
            GameMgr.instance.game_over = true;
        }
    }
    /// <summary>
    /// Each branch calls this before it sets game_over, so only the first collision of a run plays
    /// sound. Later hits find game_over already true and stay silent.
    /// </summary>
    void sound_crash_play()//충돌음
    {
        if (!GameMgr.instance.game_over)
        {
            SoundMgr.instance.play_crash_sfx(transform.position, SoundMgr.instance.voice_game_over_sfx);
            SoundMgr.instance.play_crash_sfx(transform.position, SoundMgr.instance.voice_game_over_sfx);
            SoundMgr.instance.play_crash_sfx(transform.position, SoundMgr.instance.crash_sfx);
        }
    }
}
