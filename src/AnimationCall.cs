using UnityEngine;
using DG.Tweening;
public class AnimationCall : MonoBehaviour
{

    private Animator anim;
    public float delay;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // The Animator starts disabled so its animation begins only after delay seconds.
        anim.enabled = false;
        Invoke("EnableAnim", delay);

    }

    void EnableAnim()
    {
        anim.enabled = true;
    }
}
