/*
 * Renders the attached camera once when K goes down, into an off-screen texture of resWidth by
 * resHeight. The pixels are read back into a texture and saved as a PNG named by the current time.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class takeAScreenshot : MonoBehaviour
{
	public int resWidth = 1680;

	public int resHeight = 1050;

	public void Update()
	{
		if (!Input.GetKeyDown("k"))
		{
			return;
		}
		RenderTexture renderTexture = new RenderTexture(resWidth, resHeight, 24);
		camera.targetTexture = renderTexture;
		Texture2D texture2D = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		camera.Render();
		// ReadPixels reads from the active render texture, so this must be set before reading and
		// cleared afterward.
		RenderTexture.active = renderTexture;
		texture2D.ReadPixels(new Rect(0f, 0f, resWidth, resHeight), 0, 0);
		RenderTexture.active = null;
		camera.targetTexture = null;
		UnityEngine.Object.Destroy(renderTexture);
		byte[] bytes = texture2D.EncodeToPNG();
		UnityEngine.Object.Destroy(texture2D);
		File.WriteAllBytes(Application.dataPath + DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".png", bytes);
	}
}
