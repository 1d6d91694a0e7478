using UnityEngine;

/// <summary>
/// Only canBeHit allows damage; invincible and notBeHit differ by name alone.
/// </summary>
public enum BodyStatus
{
    invincible = 0, //无敌
    notBeHit = 1, //不能被击中
    canBeHit = 2 //能被击中
}
