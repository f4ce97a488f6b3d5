/*
 * Platform variant whose DeleteDirectory only logs; every other hook keeps its default.
 */
using UnityEngine;

public class WebPlatform : BasePlatform {
	public WebPlatform() {
	}
	
	public override void DeleteDirectory(string path, bool recreate) {
		DebugUtils.Log("WebPlatform.DeleteDirectory called but not supported");
	}
}
