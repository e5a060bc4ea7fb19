/*
 * Copies the wheel collider's simulated world rotation onto this transform every physics step, so
 * the visible wheel spins and steers with the collider.
 */
using UnityEngine;

public class WheelRotationHandler : MonoBehaviour
{
    public RCC_WheelCollider _wheelCollider;

    private RCC_CarControllerV3 carController;

    Vector3 position;
    Quaternion rotation;

    public Transform wheel;

    void Awake()
    {
        carController = GetComponentInParent<RCC_CarControllerV3>();
        // Replaces any inspector-assigned wheel with this object's own transform.
        wheel = transform;
    }

    void Update()
    {

    }
    void FixedUpdate()
    {
        _wheelCollider.wheelCollider.GetWorldPose(out position, out rotation);
        wheel.transform.rotation = rotation;
    }
}
