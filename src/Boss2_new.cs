/*
 * A boss subclass that holds only a wait flag; its Start does nothing.
 */
using UnityEngine;

public class Boss2_new : BossAI
{
	private bool wait = true;

	private void Start()
	{
	}
}
