/*
 * Starts the Android crash-reporting service with a fixed app identifier on load, then removes
 * this component.
 */
using System;
using UnityEngine;

public class CrittercismInit : MonoBehaviour
{
	private const string CrittercismAppID = "YOUR_CRITTERCISM_APP_ID";

	private void Awake()
	{
		CrittercismAndroid.Init(CrittercismAppID);
		UnityEngine.Object.Destroy(this);
	}

	private void Update()
	{
		CrittercismAndroid.Update();
	}
}
