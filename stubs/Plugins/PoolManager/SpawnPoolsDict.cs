// Stand-in for PoolManager's SpawnPoolsDict: pools by name, each made on first use (again after a
// scene load destroyed it) as a GameObject of that name with a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoolsDict
{
	private Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string poolName]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool) || pool == null)
			{
				GameObject go = new GameObject();
				go.name = poolName;
				pool = go.AddComponent<SpawnPool>();
				pools[poolName] = pool;
			}
			return pool;
		}
	}
}
