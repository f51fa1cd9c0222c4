/*
 * Only stores a master_car reference; its Start and Update are empty.
 */
using UnityEngine;


public class SubCollider : MonoBehaviour
{
    public GameObject master_car;
    void Start()
    {
        
    }

    void Update()
    {
    }
}
