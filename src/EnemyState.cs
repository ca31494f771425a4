/*
 * Enemy states valued zero to four, from Idel through Death.
 */
using UnityEngine;

public enum EnemyState
{
	Idel = 0,
	Walk = 1,
	Running = 2,
	Firing = 3,
	Death = 4
}
