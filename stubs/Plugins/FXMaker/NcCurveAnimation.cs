// Stand-in for FX Maker's NcCurveAnimation: no animation curves, the component only (the game
// enables and disables it).
public class NcCurveAnimation : NcEffectBehaviour
{
}
