using UnityEngine;

public class CallBuyEventFunction : MonoBehaviour {

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // Runs the registered buy event once every 15 frames, and only while this object is
            // active.
            if(Time.frameCount % 15 == 0)
            {
                BuyEventHandler.GetInstance().OnBuyEvent();
            }
        }
    }

    // Leaving the shop (it also closes when the purchase goes through) drops the waiting purchase.
    void OnDisable()
    {
        BuyEventHandler.GetInstance().Reset();
    }
}
