using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many transform triggers of the level were passed.
/// </summary>
public class VehicleTransform : MonoBehaviour {

	public static VehicleTransform myScript;
	public Text txt_Transformation;

	void Awake () {
		myScript = this;
	}

	public void Set_TransformationVehicle () {
		txt_Transformation.text = LevelManager.Instance.VTriggeredCount + "/" + LevelManager.Instance.VehicleTransCount;
	}
}
