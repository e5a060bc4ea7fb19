using UnityEngine;

/// <summary>
/// The camera distance and height the player's camera takes on entering this point.
/// </summary>
public class CameraPointScript : MonoBehaviour
{
    public float _distance;
    public float _height;
}
