// Stands in for Unity's ParticleSystem (Shuriken) and legacy ParticleEmitter: settings and play state only, no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float startRotation;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
		public Vector3 worldVelocity;
		public float minEmission;
		public float maxEmission;
		public float minSize;
		public float maxSize;
	}
}
