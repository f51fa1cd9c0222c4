/*
 * Shows the logo at start, fades it from transparent to opaque over 1.5 seconds, and uses Invoke
 * to load the Title scene three seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public  Image   company_logo;           // 회사 로고

    void Start() {
        logo_enabled();
    }

    void Update() {
    }

    // 로고 활성
    private void logo_enabled() {
        company_logo.enabled = true;
        company_logo.CrossFadeAlpha(0f, 0f, false);                         // 투명
        company_logo.CrossFadeAlpha(1f, 1.5f, false);                       // 불투명
        Invoke("scene_change", 3f);

    }
    private void scene_change() {
        SceneManager.LoadScene("Title");
    }
}
