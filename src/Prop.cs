using UnityEngine;

/// <summary>
/// One entry of a drop table: up to maxCount copies of a pickup, each dropped with the given
/// probability (0..1) where an enemy or boss dies.
/// </summary>
[System.Serializable]
public class Prop
{
	public PropsControl props;//道具物体
	
	public float probability = 1;//掉落概率
	
	public int maxCount;//最多掉落数量
	
	/// <summary>
	/// Spawns the drops from the pool at position (height from the prefab) and hands them to
	/// SystemControl, which removes them once they leave the screen. level is the current level
	/// number; the table is the same on every level.
	/// </summary>
	public void Appear(Vector3 position, int level)
	{
		for (int i = 0; i < maxCount; i++)
		{
			if (Random.Range(0f, 1f) > probability)
			{
				continue;
			}
			Vector3 pos = position;
			pos.y = props.transform.position.y;
			GameObject go = SystemControl.GetObject(props.gameObject, pos, props.transform.rotation);
			SystemControl.instance.Props.Add(go.GetComponent<PropsControl>());
		}
	}
}
