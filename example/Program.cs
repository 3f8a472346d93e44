// The start: plays the engine's part. Builds one scene with every script, then reads one key name a
// line, holds it for a frame, runs frames and prints what a player would see.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// One 0.1 s clip serves every sound, so with the stub's 0.02 s frames each sound counts as playing
// for about five frames.
AudioClip clip = new AudioClip { length = 0.1f };
GameObject menu = new GameObject("menu");
GUIText menuText = menu.AddComponent<GUIText>();
typeMenuText typeMenu = menu.AddComponent<typeMenuText>();
typeMenu.audioPlayer = menu.AddComponent<AudioSource>();
typeMenu.mainText = "1 Play 2 Help 3 Levels 4 Credits 5 Quit";
typeMenu.helpText = "Find the fugitive. Return: back";
typeMenu.lvlText = "Level 1. Return: back";
typeMenu.creditsText = "Credits. Return: back";
typeMenu.typeSound = typeMenu.completeSound = typeMenu.switchSound = clip;
typeMenu.letterPause = 0.02f;

GameObject intro = new GameObject("intro");
GUIText introText = intro.AddComponent<GUIText>();
intro.AddComponent<AudioSource>();
typeGUIText typeIntro = intro.AddComponent<typeGUIText>();
typeIntro.word = "A fugitive hides in the city.";
typeIntro.loadText = new GameObject("Loading...");
typeIntro.letterPause = 0.02f;

// The citizen is only a template for the spawner: it is parked far below the scene, hidden, silent
// and frozen, and its clones copy that state until the bubble wakes them.
GameObject citizen = new GameObject("citizen") { tag = "Citizen" };
citizen.AddComponent<Renderer>().enabled = false;
citizen.AddComponent<AudioSource>().enabled = false;
citizen.AddComponent<Collider>();
citizen.AddComponent<citizenMovement>().npcDisabled = true;
citizen.transform.position = new Vector3(0f, -5000f, 0f);
GameObject spawnerObject = new GameObject("spawner");
spawnerObject.transform.position = new Vector3(100f, 0f, 0f);
spawnCitizens spawner = spawnerObject.AddComponent<spawnCitizens>();
spawner.citizenPrefab = citizen;
spawner.theFugitive = new GameObject("fugitive");
spawner.theFugitive.AddComponent<Renderer>();
spawner.fugitiveHUD = new GameObject("HUD").AddComponent<GUITexture>();
spawner.fader = new GameObject("fader");
gameStart fader = spawner.fader.AddComponent<gameStart>();
spawner.spawnerEnabled = true;
GameObject bubble = new GameObject("bubble");
bubble.transform.position = spawnerObject.transform.position;
bubble.AddComponent<Collider>().isTrigger = true;
bubble.AddComponent<triggerBubble>();

new GameObject("camera").AddComponent<Camera>().gameObject.AddComponent<takeAScreenshot>();

// Body puts each one at (z / 2, 0, z): the sun at the origin, the planet at (5, 0, 10) and the
// moon at (10, 0, 20); only the sun gets Gravity.
Rigidbody[] bodies = { Body("sun", 0f), Body("planet", 10f), Body("moon", 20f) };
bodies[0].gameObject.AddComponent<Gravity>();

// 150 frames of 0.02 s give three seconds of game time before the first view.
Engine.Frames(150);
Show();
for (string line; !Application.quit && (line = Console.ReadLine()) != null; Show())
{
	// A line that names no key leaves held false and key at its default, Return, so the key is
	// only released and the frames run with nothing pressed.
	bool held = Enum.TryParse(line, true, out KeyCode key);
	DateTime pressed = DateTime.Now;
	// The key is held for one frame, so it is down in exactly that frame, since the engine clears
	// keys-down at the end of each frame.
	Input.SetKey(key, held);
	Engine.Frames(1);
	Input.SetKey(key, false);
	Engine.Frames(150);
	Console.WriteLine($"> {line}");
	// Screenshots land beside the data folder and are named after it, so the files newer than the
	// press are the ones this line made.
	string folder = Path.GetDirectoryName(Application.dataPath), prefix = Path.GetFileName(Application.dataPath);
	foreach (string shot in Directory.GetFiles(folder, prefix + "*.png").Where(f => File.GetLastWriteTime(f) > pressed))
	{
		Console.WriteLine($"screenshot written: {shot}");
	}
}
Console.WriteLine(Application.quit ? "the game quits" : "end of input");

void Show()
{
	// Spawned citizens are told apart from the template as children of the spawner.
	GameObject[] citizens = Engine.scene.Where(g => g.transform.parent == spawnerObject.transform).ToArray();
	Console.WriteLine($"menu: {menuText.text}\nintro: {introText.text} {(typeIntro.loadText.active ? typeIntro.loadText.name : "")}");
	Console.WriteLine($"level loaded: {Application.loadedLevel}; citizens spawned: {citizens.Length}, shown: {citizens.Count(c => c.renderer.enabled)}"
		+ $"{(fader.spawnComplete ? " (complete)" : "")}; the fugitive's face: {spawner.theFugitive.renderer.material.mainTexture.name}");
	Console.WriteLine(string.Join("; ", bodies.Select(b => $"{b.gameObject.name} at ({b.transform.position.x:0.00}, {b.transform.position.z:0.00})")));
}

Rigidbody Body(string name, float z)
{
	GameObject body = new GameObject(name);
	body.transform.position = new Vector3(z / 2f, 0f, z);
	body.AddComponent<Collider>();
	return body.AddComponent<Rigidbody>();
}
