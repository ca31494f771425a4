/*
 * Plain settable data describing one enemy's health, state, position, damage factor and robot,
 * with no logic.
 */
using UnityEngine;

public class Enemy
{

    public Enemy()
    {
    }

    public float Health
    {
        get;
        set;
    }

    public EnemyState State
    {
        get;
        set;
    }

    public int PositionIndex
    {
        get;
        set;
    }

    public float DamageFactor
    {
        get;
        set;
    }

    public Robot EnemyRobot
    {
        get;
        set;
    }
}
