/*
 * Keeps this component listed in SystemControl.instance.propsCircle while it is enabled and
 * removes it when disabled.
 */
using UnityEngine;

public class PropsCircleControl : MonoBehaviour {
	
	public float AttackPower ;
	public float AttackPowerSecond ;

	NcCurveAnimation animaControl;
	
	private bool canbeUse ;
	
	void Start()
	{
		canbeUse = true ;
		// The first OnEnable runs before Start while canbeUse is still false, so this call makes
		// the first registration.
		OnEnable ();
	}
	
	void OnEnable ()
	{
		if (canbeUse) {
			SystemControl.instance.propsCircle.Add(gameObject.GetComponent<PropsCircleControl>());

		}
	}

	void OnDisable ()
	{
		SystemControl.instance.propsCircle.Remove(this);
	}

}
