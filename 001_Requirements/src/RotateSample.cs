/*
 * On start, iTween spins the object one full turn around z, looping linearly.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	void Start () {
		iTween.RotateBy(gameObject, iTween.Hash("z", 1, "easeType", "linear", "loopType", "loop"));
	}
	
}
