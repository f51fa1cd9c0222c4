/*
 * When a collider tagged MainCamera enters this trigger, the object found as BackGround recycles
 * one background piece.
 */
using UnityEngine;

public class BackGroundPart : MonoBehaviour
{
    GameObject background;
    void Start()
    {
        background = GameObject.Find("BackGround");
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "MainCamera")
        {
            background.GetComponent<BackGroundRoll>().swap();
        }
    }
}
