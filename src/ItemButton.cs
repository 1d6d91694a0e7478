/*
 * Shop entry that decides which of four buttons to show (buy, not enough money, go to shop,
 * owned). It decides from the current gold count and, for single-purchase items, a saved owned
 * count. OnEnable writes the price into both labels and the pay component, then evaluates. Update
 * re-evaluates only when the gold count differs from the copy kept in CurrentGold. UpdateState
 * also rewinds the not-enough button's tweens and restores its alpha, so a played warning
 * animation does not carry over.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour
{
    public int m_CostGold;
    public GameObject m_BuyItemButton;
    public GameObject m_MoneyNotEnoughButton;
    public GameObject m_ToShopButton;
    public GameObject m_OwnedButton;
    public UILabel m_BuyItemLabel;
	public UILabel m_BuyItemLabelNotEnough;

	public bool OnlyOne;
	public string Key;
	private int CurrentGold;
	
	public UILabel BoomCountLabel;
	/// <summary>
	/// OnlyOne=true时，有效
	/// </summary>
	public int  MaxCount = 1;


	void OnEnable()
	{
		SetCostLabel ();
		UpdateState ();
		CurrentGold = DataManager.GetInstance ().Value_Gold_Count;

		BoomCountLabel.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
	}

	void Update()
	{
		if (CurrentGold != DataManager.GetInstance ().Value_Gold_Count) 
		{
			UpdateState ();
			CurrentGold = DataManager.GetInstance ().Value_Gold_Count;
			BoomCountLabel.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
	}

    public void UpdateState()
    {
		m_MoneyNotEnoughButton.transform.localScale = new Vector3(1,1,1);
		// The to-shop button starts collapsed to zero height and is scaled back to full only in
		// the branch that keeps it shown.
		m_ToShopButton.transform.localScale = new Vector3 (1, 0, 1);


        if (DataManager.GetInstance().Value_Gold_Count >= m_CostGold)
        {
            m_BuyItemButton.gameObject.SetActive(true);
            m_MoneyNotEnoughButton.gameObject.SetActive(false);
            m_ToShopButton.gameObject.SetActive(false);
            m_OwnedButton.gameObject.SetActive(false);
        }
        else 
        {
			m_MoneyNotEnoughButton.gameObject.SetActive(true);

			// When gold is short, the result depends on which button was already visible. A
			// visible buy button turns into not-enough, and a visible to-shop button stays. If
			// neither was visible, not-enough shows.
			if(m_BuyItemButton.gameObject.activeSelf)
			{
				m_MoneyNotEnoughButton.gameObject.SetActive(true);
				m_ToShopButton.gameObject.SetActive(false);
			}
			else if(m_ToShopButton.gameObject.activeSelf)
			{
				m_MoneyNotEnoughButton.gameObject.SetActive(false);
				m_ToShopButton.gameObject.SetActive(true);
				m_ToShopButton.gameObject.transform.localScale=new Vector3(1,1,1);

			}
			m_BuyItemButton.gameObject.SetActive(false);
			m_OwnedButton.gameObject.SetActive(false);
        }

		// For OnlyOne items, a saved count under Key of at least MaxCount overrides the gold
		// check, and only the owned button shows.
		if (this.OnlyOne) 
		{
			int count			= DataManager.GetSavedInt(this.Key);
			if (count>=MaxCount)
    			{
			        m_BuyItemButton.gameObject.SetActive(false);
			        m_MoneyNotEnoughButton.gameObject.SetActive(false);
			        m_ToShopButton.gameObject.SetActive(false);
			        m_OwnedButton.gameObject.SetActive(true);
			}
		}

		UITweener[] tweens=m_MoneyNotEnoughButton.GetComponentsInChildren<UITweener>();
		foreach(var t in tweens)
		{
			t.enabled=false;
			t.ResetToBeginning(); 
			t.transform.localScale=new Vector3(1,1,1);
		}
		UIWidget[] widgets=m_MoneyNotEnoughButton.GetComponentsInChildren<UIWidget>();
		foreach(var t in widgets)
		{
			t.alpha=1;
		}

    }

    public void SetCostLabel()
    {
		
        m_BuyItemLabelNotEnough.text = m_CostGold.ToString();
        m_BuyItemLabel.text = m_CostGold.ToString();
        // The price is also pushed to the buy button's pay component, so the amount charged
        // matches the label.
        m_BuyItemButton.GetComponent<UIButtonPayEvent>().m_PayCount = m_CostGold;
    }

    public void HideMoneyNotEnoughButton()
    {
        m_MoneyNotEnoughButton.gameObject.SetActive(false);
        m_ToShopButton.gameObject.SetActive(false);
        m_ToShopButton.gameObject.SetActive(true);
    }
}
