/*
 * Three level environments, numbered one to three rather than zero.
 */
using UnityEngine;

public enum LevelEnvironment
{
	Environment1 = 1,
	Environment2 = 2,
	Environment3 = 3
}
