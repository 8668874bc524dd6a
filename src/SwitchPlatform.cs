using UnityEngine;

#if UNITY_SWITCH
using nn.hid;
#endif

public class SwitchPlatform : MonoBehaviour
{
}
