/*
 * Three robot kinds with explicit values starting at one, not zero.
 */
using UnityEngine;

public enum RobotType
{
	Robot1 = 1,
	Robot2 = 2,
	Robot3 = 3
}
