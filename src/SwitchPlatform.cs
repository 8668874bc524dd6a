using UnityEngine;

#if UNITY_SWITCH
using PlatformUtilities;
using nn.hid;
#endif

public class SwitchPlatform : MonoBehaviour
{
}
