/// <summary>
/// Gem (crystal) prices of the items sold in the menus and in battle.
/// </summary>
public class JewelCostTab
{
	static JewelCostTab mInstance;

	public static JewelCostTab GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new JewelCostTab();
		}
		return mInstance;
	}

	// Prices as the purchase logs give them (AttributeItems: 3 bombs or potions 2000, auto bomb 600).
	public int Boom_3 = 2000;
	public int HealthPots_3 = 2000;
	public int Shield_3 = 2000;
	public int AutoBoom = 600;
	public int SuperFire = 1000;
	public int Revive_Normal = 2000;
	public int Revive_Endless = 3000;
}
