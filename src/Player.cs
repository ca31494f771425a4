/*
 * Component holding the player's runtime data: store items keyed by type, health against its
 * total, score, coins, state, damage factor and chosen robot.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{

	public Dictionary<ItemType, StoreItem> storeItems { get; set; }

	public float health { get; set; }

	public float totalHealth { get; set; }

	public float score { get; set; }

	public float coins { get; set; }

	public PlayerState playerState{ get; set; }

	public float DamageFactor{ get; set; }

    public Robot playerRobot{ get; set; }


}
