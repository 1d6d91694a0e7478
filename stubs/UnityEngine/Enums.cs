// Stands in for Unity's small enums: QualityLevel, ThreadPriority, CameraClearFlags.
namespace UnityEngine
{
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
}
