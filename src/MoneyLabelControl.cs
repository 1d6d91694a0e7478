/*
 * Fills each assigned price label with a jewel cost read once at Start from JewelCostTab. Labels
 * left unassigned are skipped.
 */
using UnityEngine;

public class MoneyLabelControl : MonoBehaviour 
{
	public UILabel Boom;

	public UILabel AutoBoom;
	public UILabel SuperFire;
	public UILabel Shield;

	void Start () 
	{
		JewelCostTab j = JewelCostTab.GetInstance ();

		if (Boom != null)
		{
			Boom.text = j.Boom_3.ToString ();
		}
		if (AutoBoom != null)
		{
			AutoBoom.text = j.AutoBoom.ToString ();
		}
		if (SuperFire != null)
		{
			SuperFire.text = j.SuperFire.ToString ();
		}
		if (Shield != null)
		{
			Shield.text = j.Shield_3.ToString ();
		}
	}
}
