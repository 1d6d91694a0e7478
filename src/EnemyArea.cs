/// <summary>
/// Element of a SystemControl cache list.
/// </summary>
public class EnemyArea
{
}
