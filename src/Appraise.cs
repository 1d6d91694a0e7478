/*
 * Seven grades numbered upward from D at 0 to SSS at 6.
 */
using UnityEngine;

public enum Appraise
{
    D = 0,
    C = 1,
    B = 2,
    A = 3,
    S = 4,
    SS = 5,
    SSS = 6,
}
