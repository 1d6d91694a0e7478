/*
 * Switches the main menu between its main panel and an animated store panel, and starts scene
 * loads. ShowStore resets the store pieces to their start positions and launches iTween moves plus
 * delayed Invoke calls; the top frame's move ends by calling ShowItemScroll. HideStore runs the
 * reverse fades and moves, and the info bar's move ends in HideStoreUI, which brings the main
 * panel back.
 */
using UnityEngine;
using System.Collections;

public class MainUIManager : MonoBehaviour {

	public GameObject MainUI;
	public BoxCollider[] MainUIBtns;
	private AsyncOperation async;
	public GameObject StoreUI;
	public GameObject StoreInfoBar,StoreItemBar,StoreItemBottomFrame,StoreItemTopFrame;
	public GameObject ItemScroll,ScrollSlide,GridBackGround,NPCSprite;

	public void LoadLevel(string LevelName){
		StartCoroutine(LoadingLevel(LevelName));
		
		
	}


	private IEnumerator LoadingLevel(string LevelName){
		// A new load starts only when none has started or the last one is done; the menu button
		// colliders are disabled so further taps are ignored, and the target name goes into
		// Global.loadLevelName while LoadingScence is the scene actually loaded.
		if (async == null || async.isDone) {
			foreach(var box in MainUIBtns){box.enabled = false;}
			Global.loadLevelName = LevelName;
			async = Application.LoadLevelAsync("LoadingScence");
			yield return async;	
			
		}
	}

	
	private IEnumerator loadLevel(string levelname){
		yield return Application.LoadLevelAsync(levelname);
		
	}

	public void HideMainUI(){
		MainUI.gameObject.SetActive(false);
	}
	public void ShowMainUI(){
		MainUI.gameObject.SetActive(true);
		StoreUI.gameObject.SetActive(false);
	}

	public void ShowStore(){
		StoreUI.SetActive(true);
		HideMainUI();

		StoreInfoBar.SetActive(false);
		StoreItemBar.SetActive(false);
		ItemScroll.SetActive(true);
		AutoSetScrollHeight ash = ItemScroll.GetComponent<AutoSetScrollHeight>();
		ash.enabled = true;
		ItemScroll.transform.localPosition=new Vector3(0, -100,0);
		ResetItemScroll();
		ScrollSlide.SetActive(false);
		GridBackGround.SetActive(false);
		NPCSprite.SetActive(false);


		// The info bar slides from y 50 to -36 over 2 s, the bottom frame from -54.4 to 15.5 over
		// 1 s, and the top frame from -190 to 190 over 1.5 s.
		StoreInfoBar.transform.localPosition=new Vector3(0, 50,0);
		StoreInfoBar.SetActive(true);
		iTween.MoveTo(StoreInfoBar,iTween.Hash("position",new Vector3(0, -36,0),"islocal",true,"time",2));

		StoreItemBottomFrame.transform.localPosition = new Vector3(0,-54.4f,0);
		StoreItemBar.SetActive(true);

		StoreItemTopFrame.transform.localPosition=new Vector3(0, -190,0);
		iTween.MoveTo(StoreItemBottomFrame,iTween.Hash("position",new Vector3(0, 15.5f,0),"islocal",true,"time",1));
		iTween.MoveTo(StoreItemTopFrame,iTween.Hash("position",new Vector3(0, 190,0),"islocal",true,"oncomplete","ShowItemScroll","oncompletetarget",gameObject,"time",1.5f));

		// These three run 0.5 s later, while the frames are still moving.
		Invoke("ShowStoreItemTopFrame",0.5f);
	
		Invoke("ShowGridBackGround",0.5f);
		Invoke("ShowHideNPC",0.5f);
	}

	public void ShowStoreItemTopFrame(){
		ItemScroll.SetActive(true);
		UITweener tweener = ItemScroll.GetComponent<UITweener>();
		tweener.ResetToBeginning();
		tweener.enabled = true;
		AutoSetScrollHeight ash = ItemScroll.GetComponent<AutoSetScrollHeight>();
		ash.enabled = true;
	
		ItemScroll.SetActive(true);
	}

	public void ResetItemScroll(){
		
		UIGrid uigrid = ItemScroll.GetComponentInChildren<UIGrid>();
		UIScrollView uiscrollView = ItemScroll.GetComponentInChildren<UIScrollView>();

		// The static StoreItems list is filled from the scroll's children only when empty,
		// skipping duplicates, so later calls reuse it.
		if(StoreItemInfo.StoreItems.Count==0){
			StoreItemInfo[]  items = ItemScroll.gameObject.GetComponentsInChildren<StoreItemInfo>();
			foreach(var item in items){
				if(!StoreItemInfo.StoreItems.Contains(item)){
					StoreItemInfo.StoreItems.Add(item);
				}
			}
		}


		foreach(var item in StoreItemInfo.StoreItems){
			// Only items whose state is show are shown.
			if(item.state == StoreItemInfo.ItemInfoState.show){
				
				item.gameObject.SetActive(true);
				
			}
			else {
				item.gameObject.SetActive(false);
				
			}
			
			
			
		}

		// After items are shown or hidden by state, the grid is repositioned and the scroll view
		// snapped back inside its bounds at once.
		uigrid.Reposition();
		uigrid.Reposition();

		uiscrollView.RestrictWithinBounds(true);

	}

	public void ShowItemScroll(){	

		AutoSetScrollHeight ash = ItemScroll.GetComponent<AutoSetScrollHeight>();
		// The height is set once here and the component disabled so it stops adjusting while the
		// list scrolls.
		ash.AutoSet();
		ash.enabled=false;
		UIScrollView usv = ItemScroll.GetComponent<UIScrollView>();
		usv.enabled = true;
		ScrollSlide.SetActive(true);

	}

	public void ShowHideNPC(){
		// Only an inactive NPC is faded in, so a repeated call does not restart its animation.
		if(!NPCSprite.activeSelf){
			NPCSprite.SetActive(true);
			UISpriteAnimation npc = NPCSprite.GetComponent<UISpriteAnimation>();
			npc.Reset();
			npc.enabled = true;
			TweenAlpha ta = NPCSprite.GetComponent<TweenAlpha>();
			ta.from =0;
			ta.to =1;
			ta.ResetToBeginning();
			ta.enabled = true;
		}

	}

	public void HideStore(){
		HideNPC();
		HideGridBackGround();
		HideFrame();


	}

	public void HideStoreUI(){
		ShowMainUI();
	}

	public void HideFrame(){
		AutoSetScrollHeight ash = ItemScroll.GetComponent<AutoSetScrollHeight>();
		ash.enabled = true;

		ScrollSlide.SetActive(false);
		// The info bar takes longest (1 s against 0.5 and 0.75), so its callback HideStoreUI fires
		// after the frames have finished moving.
		iTween.MoveTo(StoreInfoBar,iTween.Hash("position",new Vector3(0, 50,0),"islocal",true,"oncomplete","HideStoreUI","oncompletetarget",gameObject,"time",1));
		iTween.MoveTo(StoreItemBottomFrame,iTween.Hash("position",new Vector3(0, -54.4f,0),"islocal",true,"oncompletetarget",gameObject,"time",0.5f));
		iTween.MoveTo(StoreItemTopFrame,iTween.Hash("position",new Vector3(0, -200,0),"islocal",true,"oncompletetarget",gameObject,"time",0.75f));


	}

	public void HideNPC(){
		UISpriteAnimation npc = NPCSprite.GetComponent<UISpriteAnimation>();
		npc.Reset();
		npc.enabled = true;
		TweenAlpha ta = NPCSprite.GetComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0;
		ta.ResetToBeginning();
		ta.enabled = true;
		
	}

	public void ShowGridBackGround(){

		GridBackGround.SetActive(true);
		UITweener [] uis = GridBackGround.GetComponents<UITweener>();
		TweenAlpha ta = GridBackGround.GetComponent<TweenAlpha>();
		TweenScale ts = GridBackGround.GetComponent<TweenScale>();
		// Alpha goes 0 to 1 and scale from 1440x2400 down to 480x800, three times smaller; every
		// UITweener on the object is then reset and enabled.
		ta.to = 1;
		ta.from=0;
		ta.ResetToBeginning();
		ts.to = new Vector3(480, 800,0);
		ts.from= new Vector3(1440, 2400,0);
		ts.ResetToBeginning();
		ta.enabled = true;
		ta.enabled = true;
		foreach(var p in uis){
			p.ResetToBeginning();
			p.enabled = true;
		}
	
	
	}



	public void HideGridBackGround(){
		
		// Activated first so the tweens can play; the values are the exact reverse of
		// ShowGridBackGround.
		GridBackGround.SetActive(true);
		UITweener [] uis = GridBackGround.GetComponents<UITweener>();
		TweenAlpha ta = GridBackGround.GetComponent<TweenAlpha>();
		TweenScale ts = GridBackGround.GetComponent<TweenScale>();
		ta.to = 0;
		ta.from=1;
		ta.ResetToBeginning();
		ts.to = new Vector3(1440, 2400,0);
		ts.from= new Vector3(480, 800,0);
		ts.ResetToBeginning();
		ta.enabled = true;
		ta.enabled = true;
		foreach(var p in uis){
			p.ResetToBeginning();
			p.enabled = true;
		}

	}


}
