/*
 * Draws the combo counter as one digit sprite per place, with the ones digit at index 0. Each
 * higher digit is placed one sprite-width to the left of the digit before it. DrawNumSprites sets
 * a whole value, and AddNum counts up one at a time with carry. Both keep NumSprites and Values in
 * step and record the highest combo in DataConfigs.maxLianji. Sprites that are not needed go into
 * NumPool to be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawComb : MonoBehaviour
{

    public UITweener m_Tween;
    public UIPanel m_Panel;

    public UISprite m_MiaoShaSprite;

    public UITweener m_MiaoshaTween;
    public UITweener m_MiaoshaTweenAlpha;
    public int m_DrawNum;

    public UISprite NumSprite;
    /// <summary>
    /// Number of digits in use; kept equal to NumSprites.Count.
    /// </summary>
    public int SpriteCount = 0;

    private List<UISprite> NumSprites = new List<UISprite>();
    /// <summary>
    /// Digit values in the same order as NumSprites, least significant first.
    /// </summary>
    private List<int> Values = new List<int>();

    private List<UISprite> NumPool = new List<UISprite>();

    void Start()
    {
        Instance = this;
        NumPool.Clear();
        NumSprites.Clear();
        Values.Clear();
        SpriteCount = 0;
        m_DrawNum = 0;
        DrawNumSprites(0);
    }

    public void DrawNumSprites(int num)
    {
        m_DrawNum = num;

        if (m_DrawNum > DataConfigs.maxLianji)
        {
            DataConfigs.maxLianji = m_DrawNum;
        }

        int index = -1;

        //获得连击数  并且显示
        if ((num == 0) || (num == 1))
        {
            for (int i = 0; i < NumSprites.Count; i++)
            {
                NumSprites[i].gameObject.SetActive(false);
            }
            NumPool.AddRange(NumSprites);
            NumSprites.Clear();
            Values.Clear();

            UISprite tempsprite = GetSprite();
            tempsprite.transform.parent = transform;
            NumSprites.Add(tempsprite);
            Values.Add(num);
            SpriteCount = 1;

            NumSprites[0].spriteName = num.ToString();
            CheckPosition(0);
            NumSprites[0].gameObject.SetActive(false);
            m_Panel.alpha = 0;
            return;
        }

        m_Panel.alpha = 1;

        // Splits the number into digits from the lowest up. For example, 305 gives 5, 0 and 3 at
        // indices 0, 1 and 2. Existing sprites are reused, and new ones are taken when the number
        // has more digits than before.
        while (num > 0)
        {
            index++;
            int result = num % 10;
            num = num / 10;

            if (index < SpriteCount)
            {
                NumSprites[index].spriteName = result.ToString();
                Values[index] = result;
                CheckPosition(index);
            }
            else
            {
                UISprite sprite = GetSprite();
                sprite.transform.parent = transform;
                NumSprites.Add(sprite);
                Values.Add(result);
                SpriteCount++;

                NumSprites[index].spriteName = result.ToString();
                CheckPosition(index);
            }
        }

        // If the new number is shorter, the extra higher digits are hidden, pooled and removed;
        // for example, going from 120 to 45 drops index 2.
        for (int i = SpriteCount - 1; i > index; i--)
        {
            NumSprites[i].gameObject.SetActive(false);
            NumPool.Add(NumSprites[i]);
            NumSprites.RemoveAt(i);
            Values.RemoveAt(i);
        }

        SpriteCount = NumSprites.Count;
    }

    /// <summary>
    /// Snaps the sprite to its pixel size and shows it. Digit 0 sits at this object's position, and
    /// each later digit sits left of the previous one by that digit's width.
    /// </summary>
    void CheckPosition(int index)
    {
        NumSprites[index].MakePixelPerfect();

        NumSprites[index].gameObject.SetActive(true);
        if (index == 0)
        {
            NumSprites[index].transform.position = transform.position;
        }
        else
        {
            NumSprites[index].transform.localPosition = NumSprites[index - 1].transform.localPosition - new Vector3(NumSprites[index - 1].width, 0, 0);
        }
    }


    public void AddNum()
    {
        m_Panel.alpha = 1;

        m_DrawNum++;

        if (m_DrawNum > DataConfigs.maxLianji)
        {
            DataConfigs.maxLianji = m_DrawNum;
        }

        int i = 0;

        // Ripple carry: each 9 becomes 0 and the next digit up is increased. When the carry passes
        // the top digit, a new "1" is added, so 99 becomes 100.
        while (i < SpriteCount)
        {
            Values[i]++;
            if (Values[i] > 9)
            {
                Values[i] = 0;
                NumSprites[i].spriteName = "0";
                i++;

                //往左进位
                if (i == SpriteCount)
                {
                    UISprite tempSprite = GetSprite();
                    tempSprite.transform.parent = transform;
                    NumSprites.Add(tempSprite);
                    Values.Add(1);
                    NumSprites[SpriteCount].spriteName = "1";
                    CheckPosition(SpriteCount);
                    SpriteCount++;
                    break;
                }
            }
            else
            {
                NumSprites[i].spriteName = Values[i].ToString();
                CheckPosition(i);
                break;
            }
        }

        // After a reset at 0, the first increment gives 1, so the panel is hidden again. From a
        // reset at 1, the next increment shows "2".
        if (m_DrawNum == 1)
        {
            m_Panel.alpha = 0;
        }
    }

    /// <summary>
    /// Takes the first pooled sprite and reactivates it, or makes a new copy of NumSprite when the
    /// pool is empty.
    /// </summary>
    public UISprite GetSprite()
    {
        if (NumPool.Count == 0)

            return Instantiate(NumSprite) as UISprite;
        else
        {
            UISprite tempSprite = NumPool[0];
            tempSprite.gameObject.SetActive(true);
            NumPool.RemoveAt(0);
            return tempSprite;
        }
    }

    /// <summary>
    /// Assigned in Start, so code that reads it before this component's Start gets null or an
    /// earlier instance.
    /// </summary>
    public static DrawComb Instance;

    public void PlayMiaoshaTween(bool ismiaosha)
    {
        if (ismiaosha)
            m_MiaoShaSprite.spriteName = "miaosha";
        else
            m_MiaoShaSprite.spriteName = "susha";

        m_MiaoshaTween.PlayTween(true);
        m_MiaoshaTweenAlpha.PlayTween(true);
    }
}
