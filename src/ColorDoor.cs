/*
 * Cycles this renderer's material colour through half-strength red, green and yellow, 0.3 seconds
 * each. It loops without end from Start with linear easing.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{

    Material mat;
	// Use this for initialization
	void Start ()
    {
        mat = GetComponent<Renderer>().material;

        var sequence = DOTween.Sequence();
        sequence.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        sequence.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        sequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        sequence.SetLoops(-1, LoopType.Restart);
        sequence.SetEase(Ease.Linear);
    }
	

}
