using UnityEngine;
using DG.Tweening;

public class FadeEffect
{
    // Fades, then calls method on the target by name once the fade time is over.
    public static void DoFade(float time, GameObject target, string method, int type)
    {
        DOVirtual.DelayedCall(time, () =>
        {
            target.SendMessage(method);
        });
    }
}
