/*
 * Holds one gun's power levels and records the level last switched on in bulletpower.
 */
using UnityEngine;

public class PlayerFireTypeControl :MonoBehaviour{
    public PlayerFirePowerControl[] FirePower;
    public bool fire;
    public int bulletpower;
	public void SetFire(bool isfire, int power)
	{
		// Switching on at a new level turns the old level off first; switching off with a level
		// affects only that level.
		if (isfire && power != bulletpower)
		{
			FirePower[bulletpower].SetFire(false);
			bulletpower = power;
		}
		FirePower[power].SetFire(isfire);
	}
	public void SetFire(bool isfire)
	{
		if (isfire)
		{
			SetFire(true, bulletpower);
		}
		else
		{
			// The one-argument off turns every level off.
			for (int i = 0; i < FirePower.Length; i++)
			{
				FirePower[i].SetFire(false);
			}
		}
	}
}
