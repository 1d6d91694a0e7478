using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a level's sounds by clip name (Resources "Sounds/" + name), one AudioSource per clip on
/// this object. Nothing plays while MusicOn is false; the background tracks also need the music
/// setting (DataManager.MusicState) on.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;
	public static bool MusicOn = true;

	Dictionary<string, AudioSource> m_Sources = new Dictionary<string, AudioSource>();
	AudioSource m_Background;
	List<AudioSource> m_Paused = new List<AudioSource>();

	void Awake()
	{
		Instance = this;
	}

	AudioSource GetSource(string name)
	{
		AudioSource source;
		if (!m_Sources.TryGetValue(name, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load("Sounds/" + name) as AudioClip;
			m_Sources[name] = source;
		}
		return source;
	}

	public void Play(string name)
	{
		if (!MusicOn)
			return;
		GetSource(name).Play();
	}

	public bool IsPlay(string name)
	{
		AudioSource source;
		return m_Sources.TryGetValue(name, out source) && source.isPlaying;
	}

	/// <summary>
	/// Loops the clip in place of the background playing before.
	/// </summary>
	public void playBackground(string name)
	{
		if (m_Background != null)
			m_Background.Stop();
		m_Background = GetSource(name);
		m_Background.loop = true;
		if (MusicOn && DataManager.MusicState)
			m_Background.Play();
	}

	public void pause()
	{
		foreach (AudioSource source in m_Sources.Values)
		{
			if (source.isPlaying)
			{
				source.Pause();
				m_Paused.Add(source);
			}
		}
	}

	public void recover()
	{
		foreach (AudioSource source in m_Paused)
		{
			source.Play();
		}
		m_Paused.Clear();
	}

	/// <summary>
	/// Switches sound off (all stops) or back on (the background resumes).
	/// </summary>
	public void MusicOnOff()
	{
		MusicOn = !MusicOn;
		if (!MusicOn)
		{
			foreach (AudioSource source in m_Sources.Values)
			{
				source.Stop();
			}
			m_Paused.Clear();
		}
		else if (m_Background != null && DataManager.MusicState)
		{
			m_Background.Play();
		}
	}

	/// <summary>
	/// Stops the sound effects (the fire loops); the background plays on.
	/// </summary>
	public void StopMusic()
	{
		foreach (AudioSource source in m_Sources.Values)
		{
			if (source != m_Background)
				source.Stop();
		}
	}
}
