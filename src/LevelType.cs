/*
 * Separates time-based from target-based levels; values default to zero and one.
 */
using UnityEngine;

public enum LevelType
{
	TimeBased,
	TargetBased
}
