/*
 * Spawns citizen copies of a prefab under this object, each with a random face texture, tint and
 * size. Start loads the face textures into citizensArray and, outside demo mode and the two named
 * levels, takes one random face for the fugitive and its HUD. That face is removed from the pool,
 * so spawned citizens never wear it. Update then calls db on a frame-count schedule and flags the
 * fader's gameStart component when spawning ends.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class spawnCitizens : MonoBehaviour
{
	public bool demoMode;

	public bool spawnerEnabled;

	public GameObject citizenPrefab;

	public int pauseTime = 5;

	public int maxAmount = 20;

	private int frameCounter;

	public int spawnedAmount;

	public float randomSpawnPositionOffset = 1f;

	public bool intervalSpawning;

	public GameObject theFugitive;

	public GUITexture fugitiveHUD;

	/// <summary>
	/// The face pool: every Texture2D under a Resources folder named Citizens, loaded when the
	/// component is created.
	/// </summary>
	public object[] cloneBitmap = Resources.LoadAll("Citizens", typeof(Texture2D));

	public UnityScript.Lang.Array citizensArray;

	public GameObject fader;

	/// <summary>
	/// The fader's gameStart component, set through late binding; it stays null when no fader is
	/// assigned.
	/// </summary>
	private object faderCtrl;

	public void Start()
	{
		if (fader != null)
		{
			faderCtrl = fader.GetComponent("gameStart");
		}
		citizensArray = new UnityScript.Lang.Array(cloneBitmap);
		if (demoMode || Application.loadedLevelName == "lvl_bonus")
		{
			return;
		}
		if (Application.loadedLevelName != "lvl_00003")
		{
			// The same index serves the fugitive's material and the HUD, so both show one face
			// before it leaves the pool.
			int index = UnityEngine.Random.Range(0, citizensArray.length);
			theFugitive.renderer.material.mainTexture = (Texture) citizensArray[index];
			fugitiveHUD.texture = (Texture) citizensArray[index];
			citizensArray.RemoveAt(index);
		}
	}

	public void Update()
	{
		if (spawnerEnabled)
		{
			// A counter of 0 lets the first enabled frame spawn at once. After a spawn the counter
			// becomes 1 and then 2, so with pauseTime 5 the next spawn comes five Updates later,
			// when the counter reads 6.
			if ((frameCounter > pauseTime && spawnedAmount < maxAmount) || frameCounter == 0)
			{
				db();
				frameCounter = 1;
			}
			frameCounter++;
		}
		// Spawning stops and the fader is told spawnComplete only on the frame frameCounter equals
		// maxAmount.
		if (frameCounter != maxAmount)
		{
			return;
		}
		spawnerEnabled = false;
		if (fader != null)
		{
			RuntimeServices.SetProperty(faderCtrl, "spawnComplete", true);
		}
	}

	public void db()
	{
		// Range takes the bounds in either order, so x and z each fall between -offset and
		// +offset.
		Vector3 offset = new Vector3(UnityEngine.Random.Range(randomSpawnPositionOffset, -randomSpawnPositionOffset), 0f, UnityEngine.Random.Range(randomSpawnPositionOffset, -randomSpawnPositionOffset));
		// Each channel is random, and alpha is fixed at 1 so the tint stays opaque.
		Color color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1f);
		GameObject citizen = (GameObject) UnityEngine.Object.Instantiate(citizenPrefab, transform.position, transform.rotation);
		object citizenRenderer = citizen.GetComponentInChildren(typeof(Renderer));
		object face = citizensArray[UnityEngine.Random.Range(0, citizensArray.length)];
		object material = RuntimeServices.GetProperty(citizenRenderer, "material");
		RuntimeServices.SetProperty(material, "mainTexture", face);
		RuntimeServices.SetProperty(material, "color", color);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
			new UnityRuntimeServices.MemberValueTypeChange(citizenRenderer, "material", material)
		});
		// Multiplies the renderer's current local scale by one random factor from 1.2 to 2.2, so
		// the proportions are kept.
		object scale = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(RuntimeServices.GetProperty(citizenRenderer, "transform"), "localScale"), UnityEngine.Random.Range(1.2f, 2.2f));
		object rendererTransform = RuntimeServices.GetProperty(citizenRenderer, "transform");
		RuntimeServices.SetProperty(rendererTransform, "localScale", scale);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
			new UnityRuntimeServices.MemberValueTypeChange(citizenRenderer, "transform", rendererTransform)
		});
		citizen.transform.parent = transform;
		// Translate runs after parenting and moves the citizen along its own axes by the random
		// offset.
		citizen.transform.Translate(offset);
		spawnedAmount++;
	}
}
