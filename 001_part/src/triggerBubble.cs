/*
 * Makes citizens visible and active only while they are inside this object's trigger. Entering or
 * staying turns on the citizen's renderer and audio source and sets npcDisabled to false on its
 * citizenMovement component. Leaving turns all three back.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class triggerBubble : MonoBehaviour
{
	public void OnTriggerEnter(Collider hit)
	{
		if (hit.tag == "Citizen")
		{
			RuntimeServices.SetProperty(hit.GetComponent(typeof(Renderer)), "enabled", true);
			RuntimeServices.SetProperty(hit.GetComponent(typeof(AudioSource)), "enabled", true);
			RuntimeServices.SetProperty(hit.GetComponent("citizenMovement"), "npcDisabled", false);
		}
	}

	/// <summary>
	/// Runs on every physics step while the citizen overlaps, so the enabled state is set again
	/// even if something else switched it off.
	/// </summary>
	public void OnTriggerStay(Collider hit)
	{
		if (hit.tag == "Citizen")
		{
			hit.renderer.enabled = true;
			RuntimeServices.SetProperty(hit.GetComponent(typeof(AudioSource)), "enabled", true);
			RuntimeServices.SetProperty(hit.GetComponent("citizenMovement"), "npcDisabled", false);
		}
	}

	public void OnTriggerExit(Collider hit)
	{
		if (hit.tag == "Citizen")
		{
			RuntimeServices.SetProperty(hit.GetComponent(typeof(Renderer)), "enabled", false);
			RuntimeServices.SetProperty(hit.GetComponent(typeof(AudioSource)), "enabled", false);
			RuntimeServices.SetProperty(hit.GetComponent("citizenMovement"), "npcDisabled", true);
		}
	}
}
