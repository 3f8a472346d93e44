/*
 * Drives a typed main menu: TypeText writes the current word letter by letter and sets doneTyping
 * only on the last letter. Update accepts input only when typing has finished. Keys 1 and 5 clear
 * the text and load level 1 or quit after 40 frames. Keys 2, 3 and 4 type the help, level or
 * credits text. Return types the main text again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class typeMenuText : MonoBehaviour
{
	public string word = "Hello World";

	public string mainText;

	public string helpText;

	public string lvlText;

	public string creditsText;

	public bool notInMainMenu;

	public bool doneTyping;

	public GameObject fugitiveDisplay;

	public GameObject loadText;

	public float letterPause = 0.2f;

	public AudioClip typeSound;

	public AudioClip completeSound;

	public AudioClip switchSound;

	public AudioSource audioPlayer;

	private bool load;

	private bool quit;

	private int framesWaited;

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
		word = mainText;
		StartCoroutine(TypeText());
	}

	public void Update()
	{
		// Once load or quit is set, all other input is ignored and the action waits 40 Update
		// calls after the key press.
		if (load)
		{
			framesWaited++;
			if (framesWaited == 40)
			{
				Application.LoadLevel(1);
			}
		}
		else if (quit)
		{
			framesWaited++;
			if (framesWaited == 40)
			{
				Application.Quit();
			}
		}
		else
		{
			// GetKey is true for as long as a key is held. The checks below also need doneTyping,
			// which the new typing run clears, so a held key does not retrigger.
			if (Input.GetKey(KeyCode.Alpha1) && !notInMainMenu && doneTyping)
			{
				if (!audio.isPlaying)
				{
					audio.clip = switchSound;
					audio.Play();
				}
				guiText.text = string.Empty;
				load = true;
			}
			if (Input.GetKey(KeyCode.Alpha2) && !notInMainMenu && doneTyping)
			{
				word = helpText;
				if (!audioPlayer.isPlaying)
				{
					audioPlayer.PlayOneShot(switchSound);
				}
				notInMainMenu = true;
				// StartCoroutine runs TypeText up to its first yield at once, which clears
				// doneTyping, so the Return check later in this same frame fails.
				StartCoroutine(TypeText());
			}
			if (Input.GetKey(KeyCode.Alpha3) && !notInMainMenu && doneTyping)
			{
				word = lvlText;
				if (!audioPlayer.isPlaying)
				{
					audioPlayer.PlayOneShot(switchSound);
				}
				notInMainMenu = true;
				StartCoroutine(TypeText());
			}
			if (Input.GetKey(KeyCode.Alpha4) && !notInMainMenu && doneTyping)
			{
				word = creditsText;
				if (!audioPlayer.isPlaying)
				{
					audioPlayer.PlayOneShot(switchSound);
				}
				notInMainMenu = true;
				StartCoroutine(TypeText());
			}
			if (Input.GetKey(KeyCode.Alpha5) && !notInMainMenu && doneTyping)
			{
				if (!audioPlayer.isPlaying)
				{
					audioPlayer.PlayOneShot(switchSound);
				}
				guiText.text = string.Empty;
				quit = true;
			}
			if (Input.GetKey(KeyCode.Return) && notInMainMenu && doneTyping)
			{
				word = mainText;
				if (!audioPlayer.isPlaying)
				{
					audioPlayer.PlayOneShot(switchSound);
				}
				notInMainMenu = false;
				StartCoroutine(TypeText());
			}
		}
	}

	public IEnumerator TypeText()
	{
		guiText.text = string.Empty;
		for (int letter = 0; letter < word.Length; letter++)
		{
			guiText.text += word[letter];
			// Cleared on every letter and set only on the last, so input stays locked until the
			// text is fully typed; an empty word leaves the flag unchanged.
			doneTyping = false;
			if (letter == word.Length - 1)
			{
				audio.clip = completeSound;
				doneTyping = true;
				if (loadText != null)
				{
					loadText.active = true;
				}
			}
			else
			{
				audio.clip = typeSound;
			}
			if (!audio.isPlaying)
			{
				audio.pitch = UnityEngine.Random.Range(1f, 1.03f);
				audio.Play();
			}
			yield return new WaitForSeconds(letterPause);
		}
	}
}
