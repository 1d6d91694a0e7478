using UnityEngine;

/// <summary>
/// Base of the bosses SystemControl brings in: once the scrolled Distance passes
/// distance_warnning it shows the warning, past distance_run it instantiates the boss prefab.
/// state is the subclass's state-machine value; bossControls are the parts that can be hit.
/// </summary>
public class BossAI : MonoBehaviour {
	public float distance_warnning;
	public float distance_run;
	public BossControl[] bossControls;
	[HideInInspector]
	public int state;
}
