using System.Collections.Generic;
using UnityEngine;

namespace BE
{
	/// <summary>
	/// Inactive copies of prefabs, taken and given back by the reels instead of being made and
	/// destroyed at each spin. Copies are scene objects: those of an unloaded scene are dropped.
	/// </summary>
	public static class BEObjectPool
	{
		/// <summary>
		/// The copies waiting in each prefab's pool.
		/// </summary>
		static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
		/// <summary>
		/// The prefab of each copy made, so a copy goes back to its own pool.
		/// </summary>
		static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

		public static void AddPoolItem(GameObject prefab, int count)
		{
			// Forgets the copies destroyed with their scene.
			foreach (GameObject copy in new List<GameObject>(prefabs.Keys))
				if (copy == null)
					prefabs.Remove(copy);

			List<GameObject> pool = Pool(prefab);
			for (int i = 0; i < count; i++)
				pool.Add(Copy(prefab));
		}

		/// <summary>
		/// Takes an inactive copy out of the prefab's pool, made new when the pool is empty; the
		/// caller places and activates it.
		/// </summary>
		public static GameObject GetPooledObject(GameObject prefab)
		{
			List<GameObject> pool = Pool(prefab);
			if (pool.Count == 0)
				return Copy(prefab);
			GameObject copy = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			return copy;
		}

		/// <summary>
		/// Deactivates the copy and puts it back into its prefab's pool.
		/// </summary>
		public static void ReturnToPool(GameObject copy)
		{
			copy.SetActive(false);
			Pool(prefabs[copy]).Add(copy);
		}

		/// <summary>
		/// The prefab's pool, without the copies destroyed with their scene.
		/// </summary>
		static List<GameObject> Pool(GameObject prefab)
		{
			List<GameObject> pool;
			if (!pools.TryGetValue(prefab, out pool))
				pools[prefab] = pool = new List<GameObject>();
			pool.RemoveAll(copy => copy == null);
			return pool;
		}

		static GameObject Copy(GameObject prefab)
		{
			GameObject copy = Object.Instantiate(prefab);
			copy.SetActive(false);
			prefabs[copy] = prefab;
			return copy;
		}
	}
}
