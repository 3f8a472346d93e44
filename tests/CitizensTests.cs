/*
 * Checks the spawner and the bubble on the stub engine, and each test starts from Engine.Reset so
 * no objects carry over. Spawner wires a spawner to a citizen template, fugitive, HUD and fader
 * for a given level name and demo flag. The tests then run frames and read the results off the
 * scene, where spawned citizens are the children of the spawner's transform. The bubble test moves
 * tagged visitors into and out of a trigger at the origin and reads their renderer, sound and
 * movement flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CitizensTests
{
	private static spawnCitizens Spawner(string level, bool demoMode)
	{
		Engine.Reset();
		// This is set before any frame runs, because the level name decides whether the fugitive's
		// face is taken from the pool.
		Application.loadedLevelName = level;
		spawnCitizens spawner = new GameObject("spawner").AddComponent<spawnCitizens>();
		spawner.citizenPrefab = new GameObject("citizen");
		spawner.citizenPrefab.AddComponent<Renderer>();
		spawner.theFugitive = new GameObject("fugitive");
		spawner.theFugitive.AddComponent<Renderer>();
		spawner.fugitiveHUD = new GameObject("hud").AddComponent<GUITexture>();
		spawner.fader = new GameObject("fader");
		spawner.fader.AddComponent<gameStart>();
		spawner.demoMode = demoMode;
		spawner.spawnerEnabled = true;
		return spawner;
	}

	private static GameObject[] Citizens(spawnCitizens spawner) => Engine.scene.Where(g => g.transform.parent == spawner.transform).ToArray();

	[Fact]
	public void SpawnerMakesMaxAmountCitizensWithFaceTintAndScaleThenTellsTheFader()
	{
		spawnCitizens spawner = Spawner("lvl_00001", false);
		Engine.Frames(200);
		Assert.Equal(20, Citizens(spawner).Length);
		foreach (GameObject citizen in Citizens(spawner))
		{
			Assert.Contains(citizen.renderer.material.mainTexture, spawner.citizensArray);
			Assert.NotEqual(default(Color), citizen.renderer.material.color);
			Assert.InRange(citizen.transform.localScale.x, 1.2f, 2.2f);
		}
		Material prefab = spawner.citizenPrefab.renderer.material;
		// The template keeps no face, no tint and scale 1, since each clone got its own material
		// and transform.
		Assert.Equal((null, default(Color), 1f), (prefab.mainTexture, prefab.color, spawner.citizenPrefab.transform.localScale.x));
		Assert.True(((gameStart) spawner.fader.GetComponent("gameStart")).spawnComplete);
	}

	[Fact]
	public void TheFugitivesFaceLeavesThePoolExceptInDemoModeOrOnTheBonusLevel()
	{
		spawnCitizens spawner = Spawner("lvl_00001", false);
		Engine.Frames(100);
		Texture face = spawner.theFugitive.renderer.material.mainTexture;
		Assert.NotNull(face);
		Assert.Same(face, spawner.fugitiveHUD.texture);
		Assert.DoesNotContain(face, Citizens(spawner).Select(c => c.renderer.material.mainTexture));

		Assert.Null(Faceless(Spawner("lvl_00001", true)));
		Assert.Null(Faceless(Spawner("lvl_bonus", false)));
	}

	private static Texture Faceless(spawnCitizens spawner)
	{
		// After one frame, cloneBitmap must still match citizensArray in length, meaning no face
		// has left the pool.
		Engine.Frames(1);
		Assert.Equal(spawner.cloneBitmap.Length, spawner.citizensArray.length);
		return spawner.fugitiveHUD.texture;
	}

	private static (bool, bool, bool) State(GameObject visitor) => (visitor.renderer.enabled,
		((Behaviour) visitor.GetComponent(typeof(AudioSource))).enabled, ((citizenMovement) visitor.GetComponent("citizenMovement")).npcDisabled);

	[Fact]
	public void BubbleWakesCitizensInsideAndFreezesThemWhenTheyLeave()
	{
		Engine.Reset();
		GameObject bubble = new GameObject("bubble");
		bubble.AddComponent<Collider>().isTrigger = true;
		bubble.AddComponent<triggerBubble>();
		GameObject citizen = Visitor("Citizen"), player = Visitor("Player");
		// The visitors sit at x = 10 while the bubble's reach is 0.5 + 0.5, so nothing happens
		// yet.
		Engine.Frames(1);
		Assert.Equal((false, false, true), State(citizen));
		citizen.transform.position = player.transform.position = default;
		// Of the two frames, the first sends OnTriggerEnter and the second sends OnTriggerStay.
		Engine.Frames(2);
		Assert.Equal((true, true, false), State(citizen));
		// The player is inside too but keeps its frozen state, as only the Citizen tag is woken.
		Assert.Equal((false, false, true), State(player));
		citizen.transform.position = new Vector3(10f, 0f, 0f);
		// Back at x = 10, the next frame sends OnTriggerExit, which freezes the citizen again.
		Engine.Frames(1);
		Assert.Equal((false, false, true), State(citizen));
	}

	private static GameObject Visitor(string tag)
	{
		GameObject visitor = new GameObject(tag) { tag = tag };
		visitor.transform.position = new Vector3(10f, 0f, 0f);
		visitor.AddComponent<Collider>();
		visitor.AddComponent<Renderer>().enabled = false;
		visitor.AddComponent<AudioSource>().enabled = false;
		visitor.AddComponent<citizenMovement>().npcDisabled = true;
		return visitor;
	}
}
