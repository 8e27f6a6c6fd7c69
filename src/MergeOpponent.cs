/*
 * Applies the same motion as Merge to an opponent part, using opponentDestroyedPos and
 * opponentPartsMergePos and flying out four units instead of five.
 */
using UnityEngine;
using DG.Tweening;
public class MergeOpponent : MonoBehaviour
{
    private float callDelay = 0.3f;
    private float moveDuration = 1f;

    Vector3 opponentPos;

    void Start()
    {
        Invoke("MoveTo", 0);
    }


    void MoveTo()
    {
        opponentPos = InGameManager.instance.opponentDestroyedPos;

        GetComponent<Rigidbody>().isKinematic = true;
        Vector3 movePos = InGameManager.instance.opponentPartsMergePos;
        Vector3 dir = (transform.position - opponentPos).normalized;
        transform.DOLocalMove(dir * 4, 1).SetDelay(0.1f).OnComplete(() =>
        {
            transform.DOLocalRotate(new Vector3(90, 90, 90), 2, RotateMode.Fast);
            transform.DOMove(new Vector3(movePos.x, movePos.y + 1.5f, movePos.z), moveDuration).OnComplete(() =>
            {
                // Whichever part finishes first destroys the shared parent, and every sibling part
                // goes with it.
                Destroy(transform.parent.gameObject);
            });
        });
    }
}
