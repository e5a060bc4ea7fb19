using UnityEngine;

/// <summary>
/// The game's one door to the platform's SDK: ads, in-apps, sharing and game services.
/// Each platform overrides it; the game calls it through Instance.
/// </summary>
public abstract class ExternalInterfaceHandler : MonoBehaviour {

	public static ExternalInterfaceHandler Instance;

	/// <summary>
	/// Called back by the SDK with the button that succeeded.
	/// </summary>
	public delegate void ExternalInterfaceCallBack (eBUTTON_CALL_STATE mState);

	/// <summary>
	/// The last button pressed, handed back to OnInterfaceCallback.
	/// </summary>
	public eBUTTON_CALL_STATE mButtonState;
	public ExternalInterfaceCallBack OnInterfaceCallback;

	void Awake ()
	{
		Instance = this;
	}

	public abstract void OnAdsRelatedCalls (eADS_STATE mAdsState , int levelNo);
	public abstract void OnExternalCallFromGame (eBUTTON_CALL_STATE _touchState , ExternalInterfaceCallBack onCallBack = null);
	public abstract void ShowToastMsg (string description);
	public abstract void OnPGSRelatedCalls (eBUTTON_CALL_STATE _touchState , int ScoreVal = 0);
	public abstract string getStringForBuyButtons (int buttonId);
	public abstract string getStringForPopUps (eBUTTON_CALL_STATE buttonId);
	public abstract bool getSocialButtonStatus (eBUTTON_CALL_STATE mState);
	public abstract bool getRateShareStatus (eBUTTON_CALL_STATE mState, int levelNo);
}
