/*
 * Static helpers: a coroutine that briefly disables a transform's collider, and a lookup of the
 * loaded scene's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class MyAction {
	/// <summary>
	/// Runs only when started with StartCoroutine; the collider is re-enabled after _time seconds,
	/// one second by default.
	/// </summary>
	public static IEnumerator OneTimeColliderOff(Transform _hit, float _time = 1.0f){
		_hit.collider.enabled = false;
		yield return new WaitForSeconds(_time);
		_hit.collider.enabled = true;
	}
	
	public static string GetSceneName(){
	return Application.loadedLevelName;
	}

	
	
	
	
	
}
