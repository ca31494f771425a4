/*
 * Player states valued zero to three, ending with Die.
 */
using UnityEngine;

public enum PlayerState
{
	Idle = 0,
	Walk = 1,
	Running = 2,
	Die = 3
}
