using UnityEngine;

/// <summary>
/// Pulses its object's scale while enabled, to draw the eye to a button.
/// </summary>
public class ButtonClickAnimation : MonoBehaviour
{
    public float pulseSize = 0.1f;
    public float pulseSpeed = 6f;
    float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;
        transform.localScale = Vector3.one * (1f + pulseSize * Mathf.Sin(timer * pulseSpeed));
    }

    void OnDisable()
    {
        transform.localScale = Vector3.one;
    }
}
