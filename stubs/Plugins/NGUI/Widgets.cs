// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UIBasicSprite, UISprite, UIWidgetContainer,
// UIProgressBar, UISlider, UISpriteAnimation, UIStretch, UICamera): they hold the state the game sets;
// nothing is drawn.
using UnityEngine;

// Base of widgets and panels: anything with an alpha.
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	// Alpha is the alpha of color.
	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Sizes come from the atlas or font in NGUI; there are none here, so the size stays as set.
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

// Base of NGUI's containers (buttons, toggles, bars, grids).
public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;

	// Filled part of the bar, 0..1.
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar { }

public class UISpriteAnimation : MonoBehaviour
{
	// Rewinds to the first frame; the frames live in an atlas, which the stand-in has not, so there
	// is nothing to rewind.
	public void Reset() { }
}

// Stretches a widget to the screen in NGUI; the game only holds a reference to it.
public class UIStretch : MonoBehaviour { }

// Turns touches into OnClick/OnPress/OnDrag messages in NGUI; here hosts send those messages
// themselves (go.SendMessage("OnClick")), and the game only holds a reference to it.
public class UICamera : MonoBehaviour { }
