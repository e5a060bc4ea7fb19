using UnityEngine;

/// <summary>
/// Keeps the camera behind and above its target, looking at it. MoveCamera follows smoothly;
/// DoorCamera holds the camera in place at the door view.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
    public enum eCameraMode { DoorCamera, MoveCamera }

    public eCameraMode mMode = eCameraMode.MoveCamera;
    public Transform target;
    public float distance = 6f;
    public float height = 2.5f;
    public float smoothSpeed = 3f;

    public void ChangeTarget(Transform _target)
    {
        target = _target;
    }

    public void UpdateCameraDistanceVal(float val)
    {
        distance = val;
    }

    public void UpdateCameraHeightVal(float val)
    {
        height = val;
    }

    void LateUpdate()
    {
        if (target == null)
            return;
        Vector3 wantedPos = target.position - target.forward * distance + Vector3.up * height;
        if (mMode == eCameraMode.MoveCamera)
            transform.position = Vector3.Lerp(transform.position, wantedPos, smoothSpeed * Time.deltaTime);
        else
            transform.position = wantedPos;
        transform.LookAt(target);
    }
}
