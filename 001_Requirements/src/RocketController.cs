/*
 * MonoBehaviour whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class RocketController : MonoBehaviour {

	void Start () {

	}
	
	void Update () {

	}
}
