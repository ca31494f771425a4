/*
 * Component carrying one robot's stats as settable properties: type, name, speed, zoom, recoil
 * stability, range, reload speed, accuracy, damage, clip size, lock state, shots fired and price.
 */
using System;
using UnityEngine;

public class Robot : MonoBehaviour
{
	[HideInInspector]
	public RobotType robotType{ get; set; }

	public string RobotName{ get; set; }

	public float Speed{ get; set; }

	public float MaxZoom{ get; set; }

	public float RecoileStabilty{ get; set; }

	public float Range{ get; set; }

	public float ReloadSpeed{ get; set; }

	public float Accuracy{ get; set; }

	public float Damage{ get; set; }

	public int ClipSize{ get; set; }

	public bool IsLocked{ get; set; }

    public int NumberOfBulletsFired { get; set; }

    public int Price { get; set; }
	
}
