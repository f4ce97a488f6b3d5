/*
 * Keeps one GameObjectPool per original prefab, each created on first request with the shared
 * per-pool cap; borrowing by resource path loads the prefab and goes through the same map.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	///  원본마다 하나씩 둔 GameObjectPool 들
	/// </summary>
	public class GameObjectPoolGroup
	{
		private readonly int m_MaxObjectsPerPool;
		private readonly Dictionary<GameObject, GameObjectPool> m_Pools = new Dictionary<GameObject, GameObjectPool>();

		public GameObjectPoolGroup(int maxObjectsPerPool)
		{
			m_MaxObjectsPerPool = maxObjectsPerPool;
		}

		public GameObjectPool GetPool(GameObject original)
		{
			GameObjectPool pool;
			// The key is the original object itself, so two distinct prefabs with the same name
			// get separate pools.
			if (!m_Pools.TryGetValue(original, out pool))
			{
				pool = new GameObjectPool(original, m_MaxObjectsPerPool);
				m_Pools[original] = pool;
			}
			return pool;
		}

		public GameObject BorrowGameObject(GameObject original)
		{
			return GetPool(original).Borrow();
		}

		public GameObject BorrowGameObject(string resourcePath)
		{
			return BorrowGameObject((GameObject)Resources.Load(resourcePath, typeof(GameObject)));
		}

		public void Clear()
		{
			foreach (GameObjectPool pool in m_Pools.Values)
			{
				pool.Clear();
			}
			// Each pool is cleared before the map is emptied, so later borrows build fresh pools.
			m_Pools.Clear();
		}
	}
}
