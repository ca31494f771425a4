/*
 * Three gun kinds, numbered zero to two in declaration order.
 */
using UnityEngine;

public enum GunType
{
	Gun1,
	Gun2,
	Gun3
}
