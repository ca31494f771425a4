/*
 * Describes one store item: its type, count, enabled flag and price.
 */
using UnityEngine;

public class StoreItem{
	public ItemType item{ get; set; }
	public int count{ get; set; }
	public bool isEnabled{ get; set; }
	public float price{ get; set; }
}
