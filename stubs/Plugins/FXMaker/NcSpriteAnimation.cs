// Stand-in for FX Maker's NcSpriteAnimation: no drawing, only its state. From enable or reset it
// is Playing for m_fDelayTime plus the frames from m_nStartFrame at m_fFps (forever when
// m_bLoop), then at End.
using UnityEngine;

public class NcSpriteAnimation : NcEffectBehaviour
{
	public enum AnimationState { Playing, End }

	public float m_fDelayTime;
	public int m_nStartFrame;
	public int m_nFrameCount;
	public float m_fFps = 10f;
	public bool m_bLoop;

	private float elapsed;

	void OnEnable()
	{
		ResetAnimation();
	}

	void Update()
	{
		elapsed += Time.deltaTime;
	}

	public void ResetAnimation()
	{
		elapsed = 0f;
	}

	public AnimationState GetAnimationState()
	{
		if (m_bLoop || elapsed - m_fDelayTime < (m_nFrameCount - m_nStartFrame) / m_fFps)
			return AnimationState.Playing;
		return AnimationState.End;
	}
}
