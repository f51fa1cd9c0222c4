/*
 * anim_event finds the object named Canvas and calls title_ui_disappear on its TitleUI.
 */
using UnityEngine;

public class TitlePanel : MonoBehaviour {
	public void anim_event()
    {
        GameObject.Find("Canvas").GetComponent<TitleUI>().title_ui_disappear();
    }
}
