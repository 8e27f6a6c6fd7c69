/*
 * Drives the opponent's descent once gameStarted is set. Each frame a short downward raycast
 * decides whether to keep moving or stop on a hazard, and the animator's Blend value follows that
 * choice. A jumper contact, flagged by OpponentController, pushes it upward with a decaying speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpponentMovement : MonoBehaviour
{
    public bool gameStarted;
    public bool respawned;

    /// <summary>
    /// The value is negative, so a Translate along Vector3.up moves the opponent down five units
    /// per second.
    /// </summary>
    private float moveSpeed = -5;

    Animator animator;
    private float jumpSpeed = 20;

    private Rigidbody opponentRb;

    public Transform rayOrigin;

    [SerializeField] private bool obstacleDetected;

    [HideInInspector]
    public bool opponentReached;

    public float speed;
    public float blend;

    public static OpponentMovement instance;

    public GameObject axe;

    [HideInInspector]
    public bool jumpOpponent;

    void Start()
    {
        if(!instance)
        {
            instance = this;
        }
        opponentRb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        axe.GetComponent<BoxCollider>().enabled = false;

        if (!gameStarted && respawned)
        {
            StartCoroutine(MakeOpponentFallAgain());
        }


    }
    IEnumerator MakeOpponentFallAgain()
    {
        float delay = Random.Range(0f, 2.5f);
        yield return new WaitForSeconds(delay);
        gameStarted = true;
    }
    void Update()
    {
        RaycastHit hit;
        // A hit on a hazard tag sets the flag, and a hit on anything else leaves it unchanged.
        // Only a miss within 5 units clears it.
        if (Physics.Raycast(rayOrigin.position, -Vector3.up, out hit, 5))
        {
            Debug.DrawRay(rayOrigin.position, -Vector3.up * 5, Color.green);
            if (hit.transform.tag == "obstacle" || hit.transform.tag == "pressObstacle")
            {
                obstacleDetected = true;
            }
        }
        else
        {

            obstacleDetected = false;

        }


        if (gameStarted)
        {
            if (!obstacleDetected)
            {
                // Blend rises by speed per second while moving and falls while blocked, clamped to
                // 0..1. At speed 2 and 0.02-second frames it changes by 0.04 a frame and crosses
                // the full range in 25 frames.
                blend += Time.deltaTime * speed;
                transform.Translate(Vector3.up * moveSpeed * Time.deltaTime, Space.World);
                transform.rotation = Quaternion.Euler(0, 45, 0);
                transform.position = new Vector3(3, transform.localPosition.y, -0.4f);
            }

            if (obstacleDetected)
            {
                blend -= Time.deltaTime * speed;
                transform.Translate(Vector3.zero, Space.World);
                transform.rotation = Quaternion.Euler(0, 0, 0);

            }

            if (obstacleDetected && blend < 0)
            {
                blend = 0f;
            }

            if (!obstacleDetected && blend > 1)
            {
                blend = 1f;
            }
        }

        if (jumpOpponent)
        {
            obstacleDetected = false;
            transform.Translate(Vector3.up * jumpSpeed * Time.deltaTime, Space.World);
            // Each frame keeps (1 − 2.2 × deltaTime) of the speed. At 0.02 seconds per frame that
            // factor is 0.956, so 20 falls below 0.1 after about 118 frames, and then it resets to
            // 20.
            jumpSpeed -= jumpSpeed * Time.deltaTime * 2.2f;
            if (jumpSpeed < 0.1f)
            {
                jumpSpeed = 20;
                jumpOpponent = false;
                obstacleDetected = false;

            }
        }
        animator.SetFloat("Blend", blend);
    }

    public IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0.5f);
        axe.GetComponent<BoxCollider>().enabled = true;
        gameStarted = true;

    }


}
