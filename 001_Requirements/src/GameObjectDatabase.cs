/*
 * Loads prefabs from Resources by path and instantiates them; the parented overload also resets
 * the local position to zero. With a wrong path Resources.Load gives null, and Instantiate then
 * throws.
 */
using UnityEngine;

/// <summary>
///  Resources 의 프리팹을 이름으로 찾아 만든다
/// </summary>
public class GameObjectDatabase
{
	public static GameObjectDatabase instance = new GameObjectDatabase();

	public GameObject GetGameObject(string name)
	{
		return Resources.Load(name) as GameObject;
	}

	public GameObject InstantiateGameObject(string name)
	{
		return Object.Instantiate(GetGameObject(name)) as GameObject;
	}

	public GameObject InstantiateGameObject(string name, Transform parent)
	{
		GameObject go = InstantiateGameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}
