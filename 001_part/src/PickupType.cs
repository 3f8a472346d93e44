/*
 * Serializable enum with two members, Health and Rocket.
 */
using System;

[Serializable]
public enum PickupType
{
	Health,
	Rocket
}
