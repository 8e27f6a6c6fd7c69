/*
 * Moves one broken player part: it flies out from playerDestroyedPos, then travels to 1.5 units
 * above playerPartsMergePos and destroys its parent group.
 */
using UnityEngine;
using DG.Tweening;
public class Merge : MonoBehaviour
{
    private float callDelay = 0.3f;
    private float moveDuration = 1f;

    Vector3 playerPos;
    void Start()
    {
        Invoke("MoveTo", 0);
    }


    void MoveTo()
    {
        
        playerPos = InGameManager.instance.playerDestroyedPos;

        GetComponent<Rigidbody>().isKinematic = true;
        Vector3 movePos = InGameManager.instance.playerPartsMergePos;
        Vector3 dir = (transform.position - playerPos).normalized;
        // DOLocalMove sets the local position to dir*5, five units from the parent origin along
        // the line away from the destroyed position. The whole sequence takes 0.1 + 1 + 1 = 2.1
        // seconds.
        transform.DOLocalMove(dir * 5, 1).SetDelay(0.1f).OnComplete(() =>
        {
            transform.DOLocalRotate(new Vector3(90, 90, 90), 2, RotateMode.Fast);
            transform.DOMove(new Vector3(movePos.x, movePos.y + 1.5f, movePos.z), moveDuration).OnComplete(() =>
            {
                Destroy(transform.parent.gameObject);
            });
        });
    }
}
