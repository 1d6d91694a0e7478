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
}
