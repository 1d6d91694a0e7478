using UnityEngine;

/// <summary>
/// Loading screen progress bar: fills m_TargetSlider from 0 to 1 over m_Duration seconds;
/// LoadingManager activates the level once it is full.
/// </summary>
public class LoadingSpriteTween : MonoBehaviour {
	public UISlider m_TargetSlider;
	public float m_Duration = 5.0f;

	void Start()
	{
		m_TargetSlider.value = 0;
	}

	void Update()
	{
		m_TargetSlider.value += Time.deltaTime / m_Duration;
	}
}
