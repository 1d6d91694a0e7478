// Stand-in for NGUI's clickable parts (UIButtonColor, UIButton, UIImageButton, UIToggle, UIEventTrigger,
// UIButtonActivate, UIPlayTween). A click reaches them as NGUI's does: go.SendMessage("OnClick").
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mDisabled;

	// A disabled button also turns its collider off, so it takes no touches.
	public bool isEnabled
	{
		get { return enabled && !mDisabled; }
		set { mDisabled = SetEnabled(this, value); }
	}

	internal static bool SetEnabled(Component button, bool value)
	{
		Collider col = button.GetComponent<Collider>();
		if (col != null) col.enabled = value;
		return !value;
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string disabledSprite;

	bool mDisabled;

	// Enabling shows normalSprite on target, disabling disabledSprite; the collider follows.
	public bool isEnabled
	{
		get { return enabled && !mDisabled; }
		set
		{
			mDisabled = UIButton.SetEnabled(this, value);
			string sprite = value ? normalSprite : disabledSprite;
			if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
		}
	}
}

public class UIToggle : UIWidgetContainer
{
	// Toggles sharing a non-zero group are radio buttons (tabs, the wingman choice): checking one
	// unchecks the others, and clicking the checked one leaves it checked.
	public int group;

	static List<UIToggle> mActive = new List<UIToggle>();

	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			if (!value || group == 0) return;
			foreach (UIToggle t in mActive)
				if (t != this && t.group == group) t.mValue = false;
		}
	}

	void OnEnable() { mActive.Add(this); }

	void OnDisable() { mActive.Remove(this); }

	// Public: the game calls it to switch tabs.
	public void OnClick()
	{
		if (enabled) value = group != 0 || !value;
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

// A click sets target active or inactive (state).
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}

// Plays tweens on a trigger in NGUI; the game only activates its object.
public class UIPlayTween : MonoBehaviour { }
