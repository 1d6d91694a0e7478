/// <summary>
/// Grants store goods; the price is taken by the button (UIButtonPayEvent) before.
/// </summary>
public static class ItemInfo
{
	public static void AddGold(int count)
	{
		DataManager.GetInstance().AddGold(count);
	}

	/// <summary>
	/// An item owned for good (a plane): saved as 1.
	/// </summary>
	public static void BuyPerpetualItem(string key)
	{
		DataManager.SaveValue(key, 1);
	}

	/// <summary>
	/// An item used up in battle: its saved count rises.
	/// </summary>
	public static void BuyDisposableItem(string key, int count)
	{
		DataManager.SaveValue(key, DataManager.GetSavedInt(key) + count);
	}
}
