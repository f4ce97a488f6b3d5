/*
 * Recycles clones of one prefab. Borrow first reuses a released clone. Once the limit is reached
 * it takes the oldest in-use clone, and otherwise it instantiates a new one. A static table maps
 * each new clone to its pool, so FindPoolOf can route an object back. Release only deactivates and
 * queues the object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  한 원본(prefab)의 복제본을 다시 쓰는 풀. 빌린 오브젝트는 돌려받으면 꺼 두었다가 다시 빌려준다
/// </summary>
public class GameObjectPool
{
	private static readonly Dictionary<GameObject, GameObjectPool> s_Owners = new Dictionary<GameObject, GameObjectPool>();

	private readonly GameObject m_Original;
	private readonly int m_MaxObjects;
	private readonly List<GameObject> m_Objects = new List<GameObject>();
	private readonly Queue<GameObject> m_Free = new Queue<GameObject>();

	public float lastBorrowTime;

	public GameObjectPool(GameObject original, int maxObjects)
	{
		m_Original = original;
		m_MaxObjects = maxObjects;
	}

	public static GameObjectPool FindPoolOf(GameObject go)
	{
		GameObjectPool pool;
		return go != null && s_Owners.TryGetValue(go, out pool) ? pool : null;
	}

	// 남는 것이 없고 풀이 다 찼으면 가장 오래된 것을 다시 쓴다
	public GameObject Borrow()
	{
		lastBorrowTime = Time.time;
		GameObject go = null;
		// Skips queued clones destroyed since their release, because Unity reports them as null.
		while (m_Free.Count > 0 && go == null)
		{
			go = m_Free.Dequeue();
		}
		// The Count > 0 test stops a limit of 0 from indexing an empty list. For example, with a
		// limit of 2 and both clones out, the first one is handed back again.
		if (go == null && m_Objects.Count >= m_MaxObjects && m_Objects.Count > 0)
		{
			go = m_Objects[0];
			m_Objects.RemoveAt(0);
		}
		if (go == null)
		{
			go = (GameObject)Object.Instantiate(m_Original);
			s_Owners[go] = this;
		}
		m_Objects.Add(go);
		go.SetActive(true);
		return go;
	}

	public void Release(GameObject go)
	{
		go.SetActive(false);
		// The Contains check keeps a double release from queuing the same clone twice.
		if (!m_Free.Contains(go))
		{
			m_Free.Enqueue(go);
		}
	}

	public void Clear()
	{
		foreach (GameObject go in m_Objects)
		{
			s_Owners.Remove(go);
			if (go != null)
			{
				Object.Destroy(go);
			}
		}
		m_Objects.Clear();
		m_Free.Clear();
	}
}
