/*
 * Eight named camera states with explicit values from 0 to 7.
 */
using UnityEngine;


public enum CameraState
{
    EnterAni = 0,
    Entace = 1,
    Exit = 2,
    Waiting = 3,

    Run = 4,

    Rotate = 5,
    RotateBy = 6,
    Stop = 7,
}
