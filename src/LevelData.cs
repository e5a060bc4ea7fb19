using UnityEngine;

/// <summary>
/// Settings of one level. Only the active level wakes, so its data is the one in Instance.
/// </summary>
public class LevelData : MonoBehaviour {

	public static LevelData Instance;
	public eVEHICLE_STATE mVehicleStartState;
	public float AICarMinSpeed;
	public float AICarMaxSpeed;

	void Awake () {
		Instance = this;
	}
}
