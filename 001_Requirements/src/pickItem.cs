/*
 * One drawn item: id, display name and count, as listed in BuyMysteryCBData.pickItems.
 */
using UnityEngine;

public struct pickItem
{
	public int item_id; 
	public string item_name; 
	public int item_count; 
}
