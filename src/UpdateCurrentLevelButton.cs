/*
 * Level picker on a centring scroll grid. OnEnable unlocks levels up to the highest passed (capped
 * at 10) and locks the rest. It shows the first difficulty marker on the first five entries and
 * the second on the others. Start snaps the grid to the last played level and shows that entry.
 * Update keeps the static levelIndex equal to the list position of the centred entry.
 */
using UnityEngine;
using System.Collections.Generic;
public class UpdateCurrentLevelButton : MonoBehaviour
{
	UICenterOnChild mGridCenter;
	public Transform centerGameObjcet;
	public List<Transform> list=new List<Transform>();

	public static int levelIndex;

	public GameObject StartItem_Window;
	public GameObject[] LockSprites;
	public GameObject[] PlaySprites;
	public GameObject[] LevelSprites;
	void Start ()
	{
		mGridCenter = GetComponent<UICenterOnChild>();

		centerGameObjcet=list[0];
		levelIndex=0;

		Recenter (DataConfigs.LastLevelNum);

		Recenter (DataConfigs.LastLevelNum);
		mGridCenter.mCenteredObject.GetComponent<StartLoadLevel>().Show();
	}

	void OnEnable() {
		StartItem_Window.SetActive(false);
		int current_highest_level = LevelManager.GetInstance().CurrentHighestLevelOfPassed;
		if (current_highest_level>10)
		{
			current_highest_level=10;
		}
		
		int i=0;
		// For example, with 3 levels passed, entries 0 to 2 are playable and 3 to 9 are locked.
		// list and the three sprite arrays need at least 10 entries.
		for (;i<current_highest_level;i++)
		{
			LockSprites[i].gameObject.SetActive(false);
			list[i].GetComponent<StartLoadLevel>().CanLoad=true;
			LevelSprites[i].SetActive(false);
			PlaySprites[i].SetActive(true);
		}

		for(;i<10;i++)
		{
			LockSprites[i].gameObject.SetActive(true);
			LevelSprites[i].SetActive(true);
			PlaySprites[i].SetActive(false);
			list[i].GetComponent<StartLoadLevel>().CanLoad=false;
		}

		for(i=0;i<5;i++)
		{
			list[i].GetComponent<StartLoadLevel>().DiifficultyObjects[0].SetActive(true);
			list[i].GetComponent<StartLoadLevel>().DiifficultyObjects[1].SetActive(false);
		}

		for(;i<list.Count;i++)
		{
			list[i].GetComponent<StartLoadLevel>().DiifficultyObjects[0].SetActive(false);
			list[i].GetComponent<StartLoadLevel>().DiifficultyObjects[1].SetActive(true);
		}

		
	}
 
	void Update()
	{
		// The index search runs only when the centred entry changes; an entry not in list leaves
		// levelIndex as it was.
		if(mGridCenter.mCenteredObject!=null && mGridCenter.mCenteredObject.transform!=centerGameObjcet)
		{
			centerGameObjcet=mGridCenter.mCenteredObject.transform;
			for(int i=0; i<list.Count;i++)
			{
				if(centerGameObjcet==list[i])
				{
					levelIndex=i;
					break;
				}
			}
		}
	}


	UIScrollView mDrag;
	Vector3 mDragPosition;

	public void Recenter (int i)
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);

			if (mDrag == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
		}

		if (mDrag.panel == null) return;
		// The scroll view's first position is captured once, while still zero, and used as the
		// origin for every offset.
		if (mDragPosition == Vector3.zero)mDragPosition = mDrag.transform.localPosition;

		// Entries are 420 units apart, so level 3 springs the view to the origin minus 1260 on x,
		// at strength 16.
		SpringPanel.Begin(mDrag.gameObject, mDragPosition-new Vector3((440-20)*i, 0f, 0f), 16f);

		gameObject.GetComponent<UICenterOnChild>().mCenteredObject=list[i].gameObject;
	}
}
