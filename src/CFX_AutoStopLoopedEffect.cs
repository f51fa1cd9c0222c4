/*
 * Counts effectDuration seconds down from each enable, then stops this particle system with its
 * children and disables any CFX_Demo_Translate on the same object; a duration of zero or less
 * never stops it.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public  float effectDuration = 2.5f;
    private float d;

    private void OnEnable()
    {
        d = effectDuration;
    }

    // Update is called once per frame
    void Update()
    {
        if(d > 0)
        {
            d -= Time.deltaTime;
            if(d <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);

                var translationScript = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translationScript != null)
                    translationScript.enabled = false;
            }
        }
        
    }
}
