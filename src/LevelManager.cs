/*
 * Activates one level object at scene load, chosen by the selected mode, and publishes itself as
 * Instance.
 */
using UnityEngine;
using AdvancedShooterKit;
using System.Collections.Generic;
public class LevelManager : MonoBehaviour {

	public static LevelManager Instance;
	public int LevelNo = 1;
	public GameObject[] _levels;
	public TransformTriggerScript[] TriggerPoint;
	public int VehicleTransCount;
	public int VTriggeredCount;
	// Use this for initialization
	void Awake () {
		Instance = this;
		LevelNo = StaticVariables.iSelectedMode;
		// LevelNo counts from 1, so mode 1 activates _levels[0]; values outside the array's range
		// throw.
		_levels [LevelNo-1].SetActive (true);
		ChangeRandomTargets ();
	}
	public void ChangeRandomTargets()
	{
		for(int i=0;i<TriggerPoint.Length;i++)
		{
		}
	}
}
