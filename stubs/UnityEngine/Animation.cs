// Stands in for Unity's legacy Animation component and its AnimationStates: clips are names with lengths, play state follows Time.time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class TrackedReference
	{
	}

	public class AnimationState : TrackedReference
	{
		public string name;
		public float length;
		public float speed = 1f;
		public float time;
		public int layer;
		public bool enabled;

		internal bool m_Playing;
		internal float m_StartTime;

		// Playing for length / |speed| seconds of game time from Play.
		internal bool isPlaying
		{
			get { return m_Playing && (speed == 0f || Time.time - m_StartTime < length / Math.Abs(speed)); }
		}

		// Bone masks are not simulated.
		public void AddMixingTransform(Transform mix)
		{
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		// A clone gets its own copies of the states (not their play state).
		internal override void ResetForClone(GameObject owner)
		{
			base.ResetForClone(owner);
			List<AnimationState> own = new List<AnimationState>();
			foreach (AnimationState s in states)
			{
				AnimationState c = new AnimationState();
				c.name = s.name;
				c.length = s.length;
				c.speed = s.speed;
				c.time = s.time;
				c.layer = s.layer;
				c.enabled = s.enabled;
				own.Add(c);
			}
			states = own;
		}

		// Host side: gives the Animation a clip; the first one added is the default for Play().
		public void AddClip(string name, float length)
		{
			AnimationState s = new AnimationState();
			s.name = name;
			s.length = length;
			states.Add(s);
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying { get { return states.Exists(s => s.isPlaying); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.isPlaying;
		}

		public bool Play()
		{
			return states.Count > 0 && Play(states[0].name);
		}

		// Stops the other states of the same layer; a state already playing goes on without rewinding.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states)
				if (other != s && other.layer == s.layer) StopState(other);
			if (!s.isPlaying)
			{
				s.m_Playing = true;
				s.m_StartTime = Time.time;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) StopState(s);
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) StopState(s);
		}

		// Stopping rewinds, as in Unity.
		static void StopState(AnimationState s)
		{
			s.m_Playing = false;
			s.time = 0f;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
	}
}
