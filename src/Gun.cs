/*
 * Holds one gun's stats, price and lock state as settable properties, with a running count of
 * bullets fired. There is no logic here: GameController offers only guns whose IsLocked is false,
 * GunFireScript adds one to NumberOfBulletsFired per shot, and a reload sets it back to zero.
 */
using UnityEngine;
using System;

public class Gun : MonoBehaviour {

    public Gun() 
    { 

    }
    [HideInInspector]
    public GunType Type
    {
        get;
        set;
    }

    public string GunName
    {
        get;
        set;
    }

    public float Speed
    {
        get;
        set;
    }

    public float MaxZoom
    {
        get;
        set;
    }

    public float RecoileStabilty
    {
        get;
        set;
    }

    public float Range
    {
        get;
        set;
    }

    public float ReloadSpeed
    {
        get;
        set;
    }

    public float Accuracy
    {
        get;
        set;
    }

    public float Damage
    {
        get;
        set;
    }

    public int ClipSize
    {
        get;
        set;
    }

    public bool IsLocked
    {
        get;
        set;
    }

    public int NumberOfBulletsFired
    {
        get;
        set;
    }

    public int Price
    {
        get;
        set;
    }
}
