using UnityEngine;

/// <summary>
/// A side camera shown in slow motion while a vehicle passes; DisableCam ends it.
/// </summary>
public class SideCameraAction : MonoBehaviour
{
    public Camera Cam;
    public float slowTimeScale = 0.5f;

    public void ActivateSlowMotion()
    {
        Time.timeScale = slowTimeScale;
    }

    public void DisableCam()
    {
        Cam.enabled = false;
        Time.timeScale = 1f;
    }
}
