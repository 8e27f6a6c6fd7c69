/*
 * Moves the player vertically each frame by one of three modes: falling, dragging or jumping.
 * Input is read only while InGameManager is in PLAYING. A press stops the fall and turns on the
 * axe collider and effects. The fall's duration then becomes a downward push that decays to zero.
 * A release starts falling again at speed with the body turned 45 degrees. PlayerController sets
 * jump and rewrites speed from outside. Blend feeds the animator.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerMovement : MonoBehaviour
{

    /// <summary>
    /// Units per second along world up while falling; negative values move down.
    /// </summary>
    public float speed = -5f;
    private float jumpSpeed = 20f;
    private Rigidbody playerRb;
    Animator animator;
    public GameObject axe;
    public float blend;
    public float blendSpeed;
    public bool falldown;
    public bool drag;
    float velocityY;
    [HideInInspector]
    public  float tempSpeed;
    [HideInInspector]
    public  bool jump;

    InGameManager gameManager;
    OpponentMovement opponentMovement;

    float startTime;
    float endTime;
    [HideInInspector]
    public float fallTime;

    bool timeRecorded;
    [HideInInspector]
    public bool isGameFinished = false;
    void Start()
    {
        tempSpeed = 0;
        animator = GetComponent<Animator>();
        gameManager = FindObjectOfType<InGameManager>();
        opponentMovement = FindObjectOfType<OpponentMovement>();
        axe.GetComponent<BoxCollider>().enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (gameManager.state == InGameManager.State.PLAYING)
        {
            // Locks x and z so the player only moves vertically.
            transform.position = new Vector3(-0.36f, transform.localPosition.y, -0.4f);
        }
        if (gameManager.state == InGameManager.State.PLAYING && Input.GetMouseButtonDown(0))
        {
            falldown = false;
            drag = true;
            FindObjectOfType<CameraFollow>().falling = false;
            endTime = Time.time;
            fallTime = endTime - startTime;
            axe.GetComponent<BoxCollider>().enabled = true;
            // After 2 s of falling, fallTime is -2, so the drag starts by still sliding down at 2
            // units/s. It reaches 0 after about 2 / 0.65 ≈ 3.1 s.
            fallTime = -fallTime;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            GetComponent<PlayerController>().EnableAxeDragEffect();
            if (!isGameFinished)
            {
                GetComponent<PlayerController>().PlaySound(SoundManager.instance.wallBreak);
            }
        }
        if (gameManager.state == InGameManager.State.PLAYING && Input.GetMouseButtonUp(0))
        {
            startTime = Time.time;
            falldown = true;
            drag = false;
            FindObjectOfType<CameraFollow>().falling = true;
            transform.rotation = Quaternion.Euler(0, 45, 0);
            GetComponent<PlayerController>().DisableAxeDragEffect();
        }
        if (falldown)
        {
            transform.Translate(Vector3.up * speed * Time.deltaTime, Space.World);
            blend += Time.deltaTime * blendSpeed;
        }
        if (drag)
        {
            if (fallTime < 0)
            {
                fallTime += Time.deltaTime * 0.65f;

            }
            // Clamps at zero and turns off the axe effects, so a long drag ends with the player
            // holding still.
            if (fallTime > 0)
            {
                fallTime = 0;
                FindObjectOfType<PlayerController>().DisableAxeDragEffect();
            }
            transform.Translate(Vector3.up * fallTime * Time.deltaTime);
            blend -= Time.deltaTime * blendSpeed;
        }
        if (jump)
        {
            
            falldown = false;
            drag = false;
            FindObjectOfType<CameraFollow>().falling = false;
            transform.Translate(Vector3.up * jumpSpeed * Time.deltaTime, Space.World);
            // Loses 2.2·deltaTime of its value per frame; at 60 fps, 20 drops below 0.1 in about
            // 2.4 s.
            jumpSpeed = jumpSpeed - jumpSpeed * Time.deltaTime * 2.2f;
            if (jumpSpeed < 0.1f)
            {
                
                jumpSpeed = 20f;
                jump = false;
                falldown = true;
                drag = false;
                startTime = Time.time;
            }
        }
        // Blend rises toward 1 while falling and sinks toward 0 otherwise, and is clamped to that
        // range.
        if (falldown && blend > 1)
        {
            blend = 1;
        }
        if (!falldown && blend < 0)
        {
            blend = 0;
        }
        animator.SetFloat("Blend", blend);
    }
    /// <summary>
    /// Restarts the fall timer that the next press turns into fallTime.
    /// </summary>
    public void RecordStartTime()
    {
        startTime = Time.time;
    }
    public void GameStarted()
    {
        startTime = Time.time;
        // Uses the reference taken in Start, so an opponent spawned later is not started.
        if (opponentMovement)
        {
            StartCoroutine(FindObjectOfType<OpponentMovement>().StartGame());
        }
        
        falldown = true;
        FindObjectOfType<CameraFollow>().falling = true;
        axe.GetComponent<BoxCollider>().enabled = true;
    }
}
