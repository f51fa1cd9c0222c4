/*
 * Requests a 720 by 1280 full-screen resolution during Awake.
 */
using UnityEngine;

public class ScreenSet : MonoBehaviour
{
    void Awake()
    {
        Screen.SetResolution(720, 1280, true);
    }
}
