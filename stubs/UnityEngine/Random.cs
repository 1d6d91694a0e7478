// Stands in for Unity's Random; backed by System.Random, reseeded by the host through InitState.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rnd = new System.Random();

		public static void InitState(int seed) { rnd = new System.Random(seed); }

		// 0..1, both ends included.
		static float value { get { return rnd.Next(0x1000001) / (float)0x1000000; } }

		public static float Range(float min, float max) { return min + value * (max - min); }

		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
	}
}
