/*
 * Platform subclass with no overrides; every call falls through to the BasePlatform defaults.
 */
using UnityEngine;

public class NullPlatform : BasePlatform {
	public NullPlatform() {
	}
}
