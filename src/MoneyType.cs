/*
 * Currency kinds numbered 0 to 3, with None last at 3.
 */
using UnityEngine;

public enum MoneyType
{
    Gold = 0,
    Diamond = 1,
    RMB = 2,
    None = 3,
}
