/// <summary>
/// Two difficulty levels: Easy at 0 and Normal at 1.
/// </summary>
public enum DifficultyType
{
    Easy = 0,
    Normal = 1,
}
