/*
 * Holds the outcome of one purchase attempt: item ID, success flag, and quantity defaulting to
 * one.
 */
using UnityEngine;

public class ItemPurchased {
	public int Quantity = 1;
	public ItemPurchased (string _ID, bool _PurchaseSucceeded, int _Quantity = 1){
		ItemID = _ID;
		Quantity = _Quantity;
		PurchaseSucceeded = _PurchaseSucceeded;
	}
	public string ItemID {get; set;}
	public bool PurchaseSucceeded {get; set;}
}
