using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A panel's show and hide tween, found by the panel's name: shown goes to 1 when the panel is in and
/// to 0 when it is out.
/// </summary>
public class UITween : MonoBehaviour
{
    static Dictionary<string, UITween> tweens = new Dictionary<string, UITween>();

    public float shown = 0;

    void Awake()
    {
        tweens[gameObject.name] = this;
    }

    public static void ShowTween(string name)
    {
        Move(name, 1);
    }

    public static void HideTween(string name)
    {
        Move(name, 0);
    }

    public static void SetTweenTarget(string name)
    {
        tweens[name].shown = 1;
    }

    public static void SetTweenHide(string name)
    {
        tweens[name].shown = 0;
    }

    static void Move(string name, float target)
    {
        UITween tween = tweens[name];
        DOTween.To(() => tween.shown, x => tween.shown = x, target, 0.3f);
    }
}
