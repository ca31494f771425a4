/*
 * Holds the store's items keyed by item type, one entry per type.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store{
    public Dictionary<ItemType, StoreItem> storeItems{ get; set; }
}
