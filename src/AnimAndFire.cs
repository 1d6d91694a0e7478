/*
 * Holds one animation state together with its fire and wait settings as plain public fields.
 */
using UnityEngine;

internal class AnimAndFire
{
	public AnimationState Anim;

	public bool Wait;

	public int state;

	public string AnimFireName = string.Empty;

	public string WaitFireName = string.Empty;

	public float WaitTime;
}
