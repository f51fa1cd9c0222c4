/*
 * Provides the animation-event hooks that hand the option panel's closing back to TitleUI or to
 * the game-over UI.
 */
using UnityEngine;

public class OptionPanel : MonoBehaviour {

    public  GameObject  game_over_ui;

    // 접근하는 이벤트
    public  void anim_event() {
        GameObject.Find("Canvas").GetComponent<TitleUI>().option_ui_disappear();
    }

    public  void anim_event_over() {
        game_over_ui.GetComponent<GameOverUI>().option_ui_disappear();
    }
}
