/*
 * On each enable, restores the scale captured at Awake. When DieForTime and toSpool are both set,
 * it also schedules GetDestroy to remove the object through SystemControl after lifeTime seconds.
 * Disabling cancels the pending call.
 */
using UnityEngine;

public class TimeToSpool : MonoBehaviour {
	
	public float lifeTime;//到时消失
	public bool toSpool;
	public	bool  DieForTime = true;
	private float LocalLifeTime;
	
	private Vector3 localScale;
	
	private Color color;
	
	void Awake () {
		localScale = transform.localScale;
	}
	
	void OnEnable () {
		transform.localScale = localScale;
		
		if(DieForTime)
		{
			if (toSpool){
				InvokeSelf();
			}	
		}
		
	}
	
	void OnDisable()
	{
		// Cancelling here keeps an old timer from removing the object after it has been reused.
		if (IsInvoking ())
		{
			CancelInvoke();
		}
	}
	
	
    public void GetDestroy()
    {
        SystemControl.DestroyObject(gameObject);
    }
    public void InvokeSelf()
    {
        Invoke("GetDestroy", lifeTime);
    }
}
