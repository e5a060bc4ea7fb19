using UnityEngine;

/// <summary>
/// The level-select swipe; currentValue is the index of the level in view.
/// </summary>
public class SwipeControl : MonoBehaviour
{
    public int currentValue;
}
