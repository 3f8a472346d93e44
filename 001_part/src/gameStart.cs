using System;
using UnityEngine;

/// <summary>
/// The fader's script; spawnCitizens tells it when every citizen has spawned.
/// </summary>
[Serializable]
public class gameStart : MonoBehaviour
{
	public bool spawnComplete;
}
