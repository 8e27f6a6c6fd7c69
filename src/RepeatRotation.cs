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
        // The tween to toAngle starts at the same moment as the recursive call, so both tweens run
        // on the rotation together.
        transform.DORotate(fromAngle, duration).SetEase(Ease.Linear).SetDelay(1.0f).OnComplete(() =>
        {
            transform.DORotate(toAngle, duration);
            Rotate();
        });
    }
}
