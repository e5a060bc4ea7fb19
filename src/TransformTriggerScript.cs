using UnityEngine;

/// <summary>
/// This class is used to transform object to the random state
/// </summary>
public class TransformTriggerScript : MonoBehaviour {
	/// <summary>
	/// Gets the current state o object.
	/// </summary>
	/// <value>The state of the m.</value>
	public eVEHICLE_STATE mState;

	/// <summary>
	/// This is the unique vehicle models to be placed on game opening
	/// </summary>
	public GameObject[] obj_Models;
	/// <summary>
	/// This holds 15 entries, matching the 15-character vehicle strings.
	/// </summary>
	int[] randomeNo = { 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3 };
	void Awake () {

	}

	/// <summary>
	/// Changes the random.
	/// </summary>
	public void ChangeRandom(){
	}

	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="_val">Value.</param>
	public void Set_State(int _val){
		// The enum value is the argument plus one, so 0 gives the enum's value 1.
		mState = (eVEHICLE_STATE)(_val+1);
		print("Am Here : "+_val);
		// The loop skips the chosen index and changes nothing else.
		for (int i =0;i < 3;i++) {
			if (i == _val) {
				continue;
			}	

		}
		print("Am Here : "+mState);
	}
}
