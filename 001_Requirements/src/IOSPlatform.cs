/*
 * Platform subclass that overrides nothing, so every hook keeps its BasePlatform default.
 */
using UnityEngine;

public class IOSPlatform : BasePlatform {
	public IOSPlatform() {
	}
}
