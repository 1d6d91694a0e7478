/*
 * Holds references to an arrow position tween and a tip object; it has no behaviour of its own.
 */
using UnityEngine;

public class SuperFireTipControl : MonoBehaviour
{
    public TweenPosition Arrow;
    public GameObject tip;
}
