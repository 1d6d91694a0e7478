// Stand-in for NGUI's NGUITools: activation helpers, hierarchy look-ups and UI sound playback.
using UnityEngine;

public static class NGUITools
{
	// Volume of UI sounds; 0 silences PlaySound.
	public static float soundVolume = 1f;

	static AudioSource mSource;

	// Plays the clip on a shared AudioSource (made on first use, again after a scene load destroyed
	// it). Returns null when there is no clip or the sound is off.
	public static AudioSource PlaySound(AudioClip clip)
	{
		if (clip == null || soundVolume <= 0.01f) return null;
		if (mSource == null) mSource = new GameObject("NGUI Sound").AddComponent<AudioSource>();
		mSource.clip = clip;
		mSource.volume = soundVolume;
		mSource.Play();
		return mSource;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// The first T on go or on one of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// The top object of go's hierarchy.
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}
}
