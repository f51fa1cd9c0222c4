/*
 * Runs the tutorial scene. When the yellow car's CarCtrl.line reaches 2, it swaps the hint
 * message, clears first_login and stores the Not First key that TitleUI.Start reads. It then fades
 * change_effect in over one second and loads Title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutoUI : MonoBehaviour {
    private bool now_changing;
    public GameObject finger;
    public GameObject yellow_car;
    public Image change_effect;
    public Image message;
    public Image message_;
    public Image message_eng;
    public Image message__eng;
    void Awake()
    {
        // English players get message_eng in place of the Korean message images.
        if (!GameMgr.instance.language_korean)
        {
            message.enabled = false;
            message_.enabled = false;
            message_eng.enabled = true;
        }
    }
    void Start ()
    {
        GameMgr.instance.speed = .1f;
    }
    void Update ()
    {
        if (yellow_car.GetComponent<CarCtrl>().line == 2)
        {
            tutorial_complete();
        }
        // now_changing makes the fade and the delayed load start only once, even though
        // tuto_complete stays true until scene_change.
        if (GameMgr.instance.tuto_complete && !now_changing)
        {
            now_changing = true;
            scene_effect();
        }
	}
    private void tutorial_complete()
    {
        finger.SetActive(false);
        if(GameMgr.instance.language_korean)
        {
            message.enabled = false;
            message_.enabled = true;
        }else
        {
            message_eng.enabled = false;
            message__eng.enabled = true;
        }
        GameMgr.instance.tuto_complete = true;
        GameMgr.instance.first_login = false;
        PlayerPrefs.SetString("Not First", "This Account is Not First Login");
    }

    private void scene_effect()
    {
        Invoke("scene_change", 1.0f);
        change_effect.enabled = true;
        // Alpha is set to zero at once, then faded to full over one second, matching the
        // one-second Invoke delay before scene_change.
        change_effect.CrossFadeAlpha(0f, 0f, false);
        change_effect.CrossFadeAlpha(1f, 1f, false);
    }
    private void scene_change()
    {
        GameMgr.instance.tutorial = false;
        GameMgr.instance.tuto_complete = false;
        GameMgr.instance.title_ui = true;
        SceneManager.LoadScene("Title");
    }
}
