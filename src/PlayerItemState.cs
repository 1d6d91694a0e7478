/// <summary>
/// Item states numbered from 1: Unbuy, Buy, then Equip at 3.
/// </summary>
public enum PlayerItemState
{
    Unbuy = 1, 
    Buy = 2,   
    Equip = 3, 
}
