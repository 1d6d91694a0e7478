/*
 * Each frame, places the diamond icon and the wealth label at mirrored x positions so that
 * together they stay centred. Both sit at half of (diamond width + label width + interval). For
 * example, 40 + 100 + 10 puts the diamond at -75 and the label at +75.
 */
using UnityEngine;

public class CenterInBackground : MonoBehaviour
{
    public UISprite m_BackgroundSprite;
    public UILabel m_Label;				//财富
    public UISprite m_DiamondSprite;

    public float m_IntervalDistance;

    private int totalWidth;		//背景总长度
    private int diamondWidth;

    void Start()
    {
        totalWidth = m_BackgroundSprite.width;
        // Sprite widths are read once, but the label width is read every frame because its text
        // can change.
        diamondWidth = m_DiamondSprite.width;
    }

    void Update()
    {
        int labelWidth = m_Label.width;
        Vector3 localPosition = m_DiamondSprite.transform.localPosition;
        localPosition.x = -(diamondWidth + labelWidth + m_IntervalDistance) / 2;
        m_DiamondSprite.transform.localPosition = localPosition;

        localPosition = m_Label.transform.localPosition;
        localPosition.x = (diamondWidth + labelWidth + m_IntervalDistance) / 2;
        m_Label.transform.localPosition = localPosition;
    }
}
