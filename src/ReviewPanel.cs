/*
 * core_activation shows review_pannel_core, and core_off hides this whole object.
 */
using UnityEngine;

public class ReviewPanel : MonoBehaviour
{
    public GameObject review_pannel_core;
    public void core_activation()
    {
        review_pannel_core.SetActive(true);
    }
    public void core_off()
    {
        gameObject.SetActive(false);
    }
}
