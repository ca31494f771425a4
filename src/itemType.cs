/*
 * Item kinds: HealthKit is zero, Airstrike is one.
 */
using UnityEngine;

public enum ItemType
{
	HealthKit,
	Airstrike
}
