/*
 * Sets up a hangar buy button. For plane index 3, the HideObjects and ShowObjects sets swap
 * visibility and the price is left as it is. For any other plane, the pay amount and its label are
 * set to the given cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class HangerButtonInfo : MonoBehaviour
{
    public UILabel m_labelNum;
    public UIButtonPayEvent m_ButtonPay;

    public List<GameObject> HideObjects;
    public List<GameObject> ShowObjects;

    public void SetCost(int num)
    {
        if (HangarControl.m_CurrentPlaneIndex == 3)
        {
            foreach (GameObject ho in HideObjects)
            {
                ho.SetActive(false);
            }
            foreach (GameObject so in ShowObjects)
            {
                so.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject ho in HideObjects)
            {
                ho.SetActive(true);
            }
            foreach (GameObject so in ShowObjects)
            {
                so.SetActive(false);
            }
            m_ButtonPay.m_PayCount = num;
            m_labelNum.text = num.ToString();
        }
    }
}
