/*
 * Slides this object to a local z of -0.7 over 1.5 seconds, starting half a second after Move is
 * called.
 */
using UnityEngine;
using DG.Tweening;

public class MoveForward : MonoBehaviour
{

    
    public void Move()
    {
        transform.DOLocalMoveZ(-0.7f, 1.5f).SetDelay(0.5f);
    }
}
