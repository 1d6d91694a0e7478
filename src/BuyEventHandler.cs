/// <summary>
/// The one purchase waiting for enough gems; CallBuyEventFunction raises it while the shop is open,
/// and drops it when the shop closes (as it does when the purchase goes through).
/// </summary>
public class BuyEventHandler
{
	static BuyEventHandler mInstance;

	public static BuyEventHandler GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new BuyEventHandler();
		}
		return mInstance;
	}

	public event System.Action BuyEvent;

	public void Reset()
	{
		BuyEvent = null;
	}

	public bool isNull()
	{
		return BuyEvent == null;
	}

	public void OnBuyEvent()
	{
		if (BuyEvent != null)
		{
			BuyEvent();
		}
	}
}
