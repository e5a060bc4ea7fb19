using UnityEngine;
using System.Collections;
/// <summary>
/// This is the Animation Controller Class, It provides the visual control for all the Animation
/// of the game.
/// </summary>
public class PopUpAnimationHandler : MonoBehaviour {
	/// <summary>
	/// UI Png which needs to be animated on pop. 
	/// </summary>
	public CanvasGroup canvas_BG;
	
	/// <summary>
	/// The buttons which needs to be animated on pop. 
	/// </summary>
	public GameObject[] obj_ScalingButtons;

	/// <summary>
	/// Entries the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="mst">Mst.</param>
	/// <param name="delay">Delay.</param>
	public IEnumerator EntryAnimation(eGameState mst,float delay = 0)
	{
		// The background and every button are hidden before the delay so nothing shows at full
		// size while the coroutine waits.
		if (canvas_BG) 
		{
			canvas_BG.alpha = 0;
		}

		foreach(GameObject obj in obj_ScalingButtons)
		{
			obj.transform.localScale = Vector3.zero;
		}
		yield return new WaitForSeconds(delay);
		if (canvas_BG) 
		{
			// iTween calls UpdateBGCanvas by name on this object each frame with the tweened
			// value.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .15f, "onupdate", "UpdateBGCanvas", "onupdatetarget", gameObject));
		}
		yield return new WaitForSeconds(.15f);

		// Each button starts its 0.25 s scale 0.15 s after the previous one, so the pops overlap.
		foreach(GameObject obj in obj_ScalingButtons)
		{
			iTween.ScaleTo(obj,iTween.Hash(
				"scale",Vector3.one,
				"easetype",iTween.EaseType.easeOutBack,
				"time",.25f,	
				"islocal",true));
			yield return new WaitForSeconds(.15f);
		}

		yield return new WaitForSeconds(.15f);

		// Passing None runs the animation without changing the global game state.
		if (mst != eGameState.None)
		{
			StaticVariables.mGameState = mst;
		}
	}

	/// <summary>
	/// Updates the BGC anvas.
	/// </summary>
	/// <param name="val">Value.</param>
	public void UpdateBGCanvas(float val)
	{
		canvas_BG.alpha = val;
	}

	/// <summary>
	/// Exits the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="delay">Delay.</param>
	public IEnumerator ExitAnimation(float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}
}
