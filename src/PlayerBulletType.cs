/*
 * Bullet kinds; the last two take the implicit values 2 and 3.
 */
using UnityEngine;

public enum PlayerBulletType 
{
    ZhiDan = 0,
    SanDan = 1,
    ZhiJiGuang,
    WanJiGuang,
}
