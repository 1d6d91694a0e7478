// Stand-in for PoolManager's SpawnPool: Spawn reuses a despawned instance of the prefab or
// instantiates a new one under the pool; Despawn deactivates an instance for reuse.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks instances per prefab; Spawn reuses one not in the spawned set, else instantiates one,
/// then reparents, places and activates it.
/// </summary>
public class SpawnPool : MonoBehaviour
{
	private Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();
	private HashSet<Transform> spawned = new HashSet<Transform>();

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		List<Transform> list;
		if (!instances.TryGetValue(prefab, out list))
		{
			list = new List<Transform>();
			instances[prefab] = list;
		}
		list.RemoveAll(t => t == null);
		spawned.RemoveWhere(t => t == null);
		Transform inst = list.Find(t => !spawned.Contains(t));
		if (inst == null)
		{
			inst = ((GameObject)Object.Instantiate(prefab.gameObject, pos, rot)).transform;
			list.Add(inst);
		}
		inst.parent = transform;
		inst.position = pos;
		inst.rotation = rot;
		spawned.Add(inst);
		inst.gameObject.SetActive(true);
		return inst;
	}

	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
	{
		ParticleSystem ps = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
		ps.Play();
		return ps;
	}

	public void Despawn(Transform instance)
	{
		spawned.Remove(instance);
		instance.gameObject.SetActive(false);
	}

	public bool IsSpawned(Transform instance)
	{
		return spawned.Contains(instance);
	}
}
