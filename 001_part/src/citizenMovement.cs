using System;
using UnityEngine;

/// <summary>
/// A citizen's script; triggerBubble freezes it outside the bubble.
/// </summary>
[Serializable]
public class citizenMovement : MonoBehaviour
{
	public bool npcDisabled;
}
