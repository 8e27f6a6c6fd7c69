/*
 * Follows the tagged player with eased movement each frame and tilts pitch toward 45 or 0 degrees
 * by the falling flag, which also sets offset height to 7 or 0; killed overrides the height to 5.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [HideInInspector]
    public GameObject player;
    private Vector3 velocity = Vector3.zero;
    public bool falling, respawn, killed;
    public Vector3 offset;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    void LateUpdate()
    {
        if(player != null)
        {
            // Lerp by deltaTime*2 closes about 3% of the gap per frame at 60 fps rather than
            // snapping.
            transform.position = Vector3.Lerp(transform.position, player.transform.position + offset, Time.deltaTime * 2f);
        }
        if (falling)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(45, -21, 0), Time.deltaTime);
            offset.y = 7f;
        }
        else
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -21, 0), Time.deltaTime);
            offset.y = 0f;
        }
        if (killed)
        {
            offset.y = 5f;
        }
    }

}
