/*
 * Plays its tween forward when enabled, and again whenever the watched sprite's name changes from
 * the one last seen, which it checks every frame.
 */
using UnityEngine;

public class AutoPlayTween : MonoBehaviour
{
    public UITweener Tween;
    public UISprite Sprite;
    public string Name;
    void OnEnable()
    {
        Tween.PlayTween(true);
        Name = Sprite.spriteName;
    }

    void Update()
    {
        if (Sprite.spriteName != Name)
        {
            Tween.PlayTween(true);
            Name = Sprite.spriteName;
        }
    }
}
