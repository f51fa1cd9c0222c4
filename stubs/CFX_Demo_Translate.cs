// Stand-in for the particle effects pack's demo script that moves an effect; CFX_AutoStopLoopedEffect
// only switches it off.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
