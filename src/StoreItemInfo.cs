using UnityEngine;
using System.Collections.Generic;
/// <summary>
///  放到条目上面 条目应该有两个状态 
/// </summary>
public class StoreItemInfo : CellLengthHeight
{


	/// <summary>
	/// Static lists are shared by every item and last across scene loads unless they are cleared.
	/// </summary>
	[HideInInspector]
	public static  List<StoreItemInfo> StoreItems = new List<StoreItemInfo>();
	[HideInInspector]
	public static StoreItemInfo CurrentShowItem = null;

	public ItemInfoState state;

	public StoreItemInfo OtherStateObject;

	BoxCollider boxCollider;
	UIGrid uiGrid;
	[HideInInspector]
	public static UIScrollView scrollView;


	public enum ItemInfoState
	{
		hide,
		show
	}

	// Use this for initialization
	void Start () {
		boxCollider = this.gameObject.GetComponent<BoxCollider>();
		// Expects the item to sit under a UIGrid whose parent holds the UIScrollView. Every item
		// writes to the same static scrollView.
		scrollView = this.transform.parent.parent.GetComponent<UIScrollView>();
		uiGrid = this.transform.parent.GetComponent<UIGrid>();
	}

	public  void  SetItemState(ItemInfoState state)
	{
		switch (state)
		{
		case ItemInfoState.hide:
			this.state = state;
			break;

		case ItemInfoState.show:
			this.state = state;
			break;
			
		default:
			break;
		}
	}


	/// <summary>
	/// Swaps this item for its other-state copy. Before a show copy opens, the open one is toggled
	/// back, so only one entry is expanded at a time. The grid is repositioned and the scroll view
	/// clamped so the list closes the gap left by the size change.
	/// </summary>
	public void ChageState()
	{
		if(OtherStateObject.state ==  ItemInfoState.show)
		{
			if(CurrentShowItem != null)
			{
				CurrentShowItem. ChageState();
			}

			CurrentShowItem = OtherStateObject;
		}

		OtherStateObject.gameObject.SetActive(true );
		this.gameObject.SetActive(false);

		uiGrid.Reposition();
		uiGrid.Reposition();
		scrollView.RestrictWithinBounds(true);
	}
}
