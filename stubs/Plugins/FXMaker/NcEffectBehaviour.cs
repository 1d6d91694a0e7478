// Stand-in for FX Maker's NcEffectBehaviour: the base of the Nc* effect components.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
}
