/*
 * Shows a loading screen that, two seconds after start, asynchronously loads the scene named in a
 * shared static field while Update fills a progress bar and percent label and animates dots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingPage : MonoBehaviour {

	private AsyncOperation _async = null;

	[SerializeField]
	private Image _ProgressBarSlider;
	public Text txt_Loading1,txt_Loading;

	private string _str = "Loading";
	private int length = 0;
	private float timer = 0;

	private void Awake()
	{
		AudioListener.volume = StaticVariables.iSoundStatus;
	}

	private void Start()
	{
		Invoke ("RequestToLoadNextScene", 2f);
		_ProgressBarSlider.fillAmount = 0f;
		txt_Loading1.text = "0 %";
	}

	void RequestToLoadNextScene()
	{
		StartCoroutine (ieRequestToLoadNextScene ());
	}

	IEnumerator ieRequestToLoadNextScene()
	{
		// With no scene name no load starts, so _async stays null and the bar stays at 0 %.
		if(StaticVariables.str_SceneToLoad == string.Empty)
		{
			yield break;
		}
		_async = Application.LoadLevelAsync(StaticVariables.str_SceneToLoad);
		yield return _async;
	}

	private void Update()
	{
		SetLoadingText();
		if(_async != null)
		{
			// The 0.1 offset makes a reported progress of 0.9 show as a full bar and 100 %.
			_ProgressBarSlider.fillAmount = (_async.progress + 0.1f);
			txt_Loading1.text = string.Empty + (int)(_ProgressBarSlider.fillAmount * 100) + " %";
		}
	}

	void SetLoadingText()
	{
		timer += Time.deltaTime;
		// Every 0.1 seconds the label steps through four states, back to plain text after three
		// dots.
		if(timer >= 0.1f)
		{
			timer = 0;
			length ++;
			if(length == 1)
			{
				_str = "Loading.";
			}
			else if(length == 2)
			{
				_str = "Loading..";
			}
			else if(length == 3)
			{
				_str = "Loading...";
			}
			else if(length == 4)
			{
				length = 0;
				_str = "Loading";
			}
			txt_Loading.text = _str;
		}
	}

}
