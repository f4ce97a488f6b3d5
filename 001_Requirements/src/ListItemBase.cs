/*
 * Base class whose virtual hooks list rows override as needed.
 */
using UnityEngine;

public class ListItemBase : MonoBehaviour {

	public ListItemBase()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void ListCountincreased()
	{
	}

	protected virtual void FindGameObjects()
	{
	}
}
