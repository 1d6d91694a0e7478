/// <summary>
/// Kind of drop a PropsControl is.
/// </summary>
public enum PropsType
{
	gold_1,
	gold_5,
	hpPlus,
	bullet,
	timeSlow,
	PowerUp
}
