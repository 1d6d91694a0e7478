// Stand-in for FX Maker's NcUvAnimation: no drawing, only the tiling the game sets.
public class NcUvAnimation : NcEffectBehaviour
{
	public float m_fTilingY = 1f;
}
