using UnityEngine;
using DG.Tweening;

/// <summary>
/// Swings between two angles forever, with a 1 second pause before each swing to fromAngle.
/// </summary>
public class RepeatRotation : MonoBehaviour
{
    public float duration;
    public float callDelay;
    public Vector3 fromAngle;
    public Vector3 toAngle;
    void Start()
    {
        Invoke("Rotate", callDelay);
    }
    void Rotate()
    {
        // The next swing starts only when the swing to toAngle completes.
        transform.DORotate(fromAngle, duration).SetEase(Ease.Linear).SetDelay(1.0f).OnComplete(() =>
        {
            transform.DORotate(toAngle, duration).OnComplete(Rotate);
        });
    }
}
