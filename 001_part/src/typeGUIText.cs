/*
 * Types word onto this object's GUIText one character every letterPause seconds and plays a typing
 * clip as it goes. The last character switches to the completion clip and shows loadText. Start
 * hides both optional displays before typing begins.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class typeGUIText : MonoBehaviour
{
	public string word = "Hello World";

	public GameObject fugitiveDisplay;

	public GameObject loadText;

	public float letterPause = 0.2f;

	public AudioClip typeSound;

	public AudioClip completeSound;

	public void Start()
	{
		if (fugitiveDisplay != null)
		{
			fugitiveDisplay.active = false;
		}
		if (loadText != null)
		{
			loadText.active = false;
		}
		guiText.text = string.Empty;
		StartCoroutine(TypeText());
	}

	public IEnumerator TypeText()
	{
		guiText.text = string.Empty;
		for (int letter = 0; letter < word.Length; letter++)
		{
			guiText.text += word[letter];
			if (letter == word.Length - 1)
			{
				audio.clip = completeSound;
				if (loadText != null)
				{
					loadText.active = true;
				}
			}
			else
			{
				audio.clip = typeSound;
			}
			// fugitiveDisplay appears when character index 131 is typed; shorter words never reach
			// that index and leave it hidden.
			if (letter == 131 && fugitiveDisplay != null)
			{
				fugitiveDisplay.active = true;
			}
			// A clip starts only when the source is idle, so a sound is not cut off by the next
			// letter. A clip assigned while another plays takes effect at the next Play.
			if (!audio.isPlaying)
			{
				audio.pitch = UnityEngine.Random.Range(1f, 1.03f);
				audio.Play();
			}
			yield return new WaitForSeconds(letterPause);
		}
	}
}
