/*
 * Fades the camera to white on click and provides screenshot helpers. CaptureScreenshot renders
 * the given cameras in array order into one screen-sized temporary render texture, reads it into a
 * new RGB texture and releases the render texture. CaptureScreenshotToPath writes that texture as
 * PNG bytes.
 */
using System.IO;

using UnityEngine;

public class CustomizeScreenshotButton : MenuElement
{
	public void OnClick()
	{
		Utils.CameraUtils.FadeCamera(0.5f, Color.white);
	}

	public Texture2D CaptureScreenshot(Camera[] cameras)
	{
		RenderTexture renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);

		foreach (Camera camera in cameras)
		{
			camera.targetTexture = renderTexture;
			camera.Render();
			camera.targetTexture = null;
		}

		// ReadPixels copies from the active render texture, so it is set here and reset to null
		// before the release.
		RenderTexture.active = renderTexture;

		Texture2D screenshotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenshotTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenshotTexture.Apply();

		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(renderTexture);

		return screenshotTexture;
	}

	public void CaptureScreenshotToPath(Camera[] cameras, string path)
	{
		Texture2D screenshotTexture = CaptureScreenshot(cameras);

		byte[] bytes = screenshotTexture.EncodeToPNG();
		Destroy(screenshotTexture);
		File.WriteAllBytes(path, bytes);
	}
}
