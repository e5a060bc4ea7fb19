// Stand-in for the car controller plug-in (RCC_*), not its code: the members the game's scripts
// use. Vehicle physics is not rebuilt here.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 100f;
    public bool canControl;
}

public class RCC_WheelCollider : MonoBehaviour
{
    /// <summary>The engine's wheel collider on the same object.</summary>
    public WheelCollider wheelCollider { get { return GetComponent<WheelCollider>(); } }
}
