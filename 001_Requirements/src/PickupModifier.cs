/*
 * Base for objects that alter a spawned pickup and return the object to use.
 */
using UnityEngine;

public abstract class PickupModifier
{
	public abstract GameObject ModifyPickup (GameObject pickup);
}
