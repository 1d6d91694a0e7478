/*
 * Sets the playback speed of the animation clip named aniName once, at Start.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour
{
    public string aniName;
    public float speed;
    void Start()
    {
        animation[aniName].speed = speed;
    }
}
