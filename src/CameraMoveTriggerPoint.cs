/*
 * Describes one camera change that CameraControl fires once the travelled distance reaches
 * triggerDistance; the speed, height and angle flags choose which of the three tweens start.
 */
using System;
using UnityEngine;

[Serializable()]
public class CameraMoveTriggerPoint
{
    public float triggerDistance;

    public float toSpeed;

    public float speedTime;

    public iTween.EaseType speedType;

    public float toHeight;

    public float heightTime;

    public iTween.EaseType heightType;

    public float toAngle;

    public float angleTime;

    public iTween.EaseType angleType;

    public bool _editorFoldOutState;
    
    public bool _editorSpeedState;
    
    public bool _editorHeightState;
    
    public bool _editorAngleState;
}
