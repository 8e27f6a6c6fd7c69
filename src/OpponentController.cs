/*
 * Reacts to the opponent's trigger contacts. Hazards start a respawn through InGameManager, the
 * jumper and stop tags steer OpponentMovement, and the opponent finish line reveals the tagged
 * stop object and removes the opponent after five seconds. The stop object is looked up in Awake
 * and hidden in Start by disabling its renderer and collider.
 */
using UnityEngine;

public class OpponentController : MonoBehaviour
{
    Vector3 opponentPos;

    [HideInInspector]
    public GameObject stopPlace;

    public static OpponentController instance;
    private void Awake()
    {
        // The tag lookup only finds active objects, and Start hides this one by disabling its
        // components, so the object itself stays active.
        stopPlace = GameObject.FindGameObjectWithTag("stop");
    }
    void Start()
    {
        if(!instance)
        {
            instance = this;
        }
        opponentPos = transform.position;

        stopPlace.GetComponent<MeshRenderer>().enabled = false;
        stopPlace.GetComponent<BoxCollider>().enabled = false;
    }

    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.CompareTag("obstacle"))
        {
            OpponentSpawning(col.gameObject);
            ParticleManager.instance.OpponentDeathEffect(transform.position);
        }

        if (col.gameObject.CompareTag("pressObstacle"))
        {
            ParticleManager.instance.SplashEffect(false, transform.position.y);
            OpponentSpawning(col.gameObject);

        }
        if (col.gameObject.CompareTag("stop"))
        {
            GetComponent<OpponentMovement>().enabled = false;

        }

        if (col.gameObject.CompareTag("jumper"))
        {
            gameObject.GetComponent<OpponentMovement>().jumpOpponent = true;

        }

        if (col.gameObject.CompareTag("opponentFinishLine"))
        {
            stopPlace.GetComponent<MeshRenderer>().enabled = true;
            stopPlace.GetComponent<BoxCollider>().enabled = true;
            UIManager.instance.calculateDistOpponent = false;
            Destroy(gameObject, 5);
        }
    }
    void OpponentSpawning(GameObject obstacle)
    {
        // The spawn point is five units above the first child of the obstacle's parent, with x and
        // z kept. For example, a child at y 12 gives a spawn y of 17.
        float stagePos = obstacle.transform.parent.GetChild(0).position.y;
        Vector3 opponentSpawnPos = new Vector3(transform.position.x, stagePos + 5, transform.position.z);
        // The coroutine runs on InGameManager because it deactivates this opponent, and Unity
        // stops coroutines owned by an inactive object.
        InGameManager.instance.StartCoroutine(InGameManager.instance.InitiateOpponentSpawn(opponentSpawnPos, this.gameObject));
    }

}
