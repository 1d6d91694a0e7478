/// <summary>
/// The power one plane level gives (PlaneLevelControl.SetPlaneLevel). Bullet and laser powers and
/// BombPowerPlus multiply the base power; SuperPowerDuration is in seconds.
/// </summary>
public class PlaneLevel
{
	public float FirstPlaneBulletPower;
	public float SecondPlaneBulletPower;
	public float UniBulletPowerPercent;
	public float SuperPowerDuration;
	public float BombPowerPlus;
}
