// Stands in for Unity's AudioClip, AudioSource and AudioListener: play state over time, no sound output.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		// A blank clip the host makes in place of missing sound art.
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		bool m_Playing;
		bool m_Paused;
		float m_Start;		// realtimeSinceStartup at which the clip's position was 0
		float m_PausedAt;	// clip position kept by Pause

		// Audio runs on real time; a clip that does not loop stops at its end.
		public bool isPlaying
		{
			get { return m_Playing && clip != null && (loop || Time.realtimeSinceStartup - m_Start < clip.length); }
		}

		// Resumes a paused clip where it stopped, else starts it from the beginning.
		public void Play()
		{
			if (clip == null)
				return;
			m_Start = Time.realtimeSinceStartup - (m_Paused ? m_PausedAt : 0f);
			m_Playing = true;
			m_Paused = false;
		}

		public void Pause()
		{
			if (!isPlaying)
				return;
			m_PausedAt = Time.realtimeSinceStartup - m_Start;
			m_Playing = false;
			m_Paused = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
