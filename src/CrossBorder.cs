/*
 * Five cases: Normal at 0, then Right, Left, Up and Down at 1 to 4.
 */
using UnityEngine;

public enum CrossBorder
{
    Normal = 0,
    Right = 1,
    Left = 2,
    Up = 3,
    Down = 4,
}
