/*
 * Handles the player's trigger contacts by the other object's tag and drives effects, sounds, UI
 * and the shared flags of other components. Coins add to the score, and obstacles end the current
 * life by asking InGameManager to respawn the player above the stage. "stop" ends the run as a
 * loss and "floor" as a win. Boosters launch the player downward faster for a while, and
 * breakables are swapped for a broken copy. It writes PlayerMovement's speed, jump and
 * isGameFinished and CameraFollow's falling and killed flags. Update turns speed back to the
 * normal value whenever the boost window has run out.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Seconds after a launch during which Update leaves the boosted speed alone; a launch at t=10
    /// keeps speed -10 until t=12.
    /// </summary>
    private float boostTime = 2f;
    /// <summary>
    /// Stays 0 until the first launch, so the window counts as expired from two seconds after load.
    /// </summary>
    private float startTime;
    private float endTime;
    private Vector3 playerPos;
    private Vector3 originalScale;

    public ParticleSystem fire;
    public ParticleSystem coinEffect;
    public ParticleSystem hitEffect;
    public ParticleSystem axeEffect;
    public ParticleSystem axeDragEffect;
    private bool hasGotBoost;

    [HideInInspector]
    public GameObject stopPos;
    void Start()
    {
        stopPos = GameObject.FindGameObjectWithTag("stop");
        playerPos = transform.position;
        originalScale = transform.localScale;
        axeDragEffect.gameObject.SetActive(false);
        axeEffect.gameObject.SetActive(false);
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("coin"))
        {
            Destroy(col.gameObject);
            // Each coin adds 5 to the UI total.
            UIManager.instance.AddCoins(5);
            coinEffect.Play();
            PlaySound(SoundManager.instance.coin);
        }
        if (col.gameObject.CompareTag("obstacle"))
        {
            PlaySound(SoundManager.instance.cut);
            hitEffect.Play();
            // A hit on the child named "Blade" passes its parent instead, so PlayerSpawning looks
            // for the stage one level higher.
            if(col.gameObject.name == "Blade")
            {
                PlayerSpawning(col.transform.parent.gameObject);
            }
            else
            {
                PlayerSpawning(col.gameObject);
            }
            FindObjectOfType<CameraFollow>().falling = false;
            ParticleManager.instance.PlayerDeathEffect(transform.position);
        }
        if (col.gameObject.CompareTag("pressObstacle"))
        {
            PlaySound(SoundManager.instance.hammer);
            hitEffect.Play();
            ParticleManager.instance.SplashEffect(true, transform.position.y);
            FindObjectOfType<CameraFollow>().falling = false;
            PlayerSpawning(col.gameObject);
        }
        if (col.gameObject.CompareTag("jumper"))
        {
            // PlayerMovement.Update reads this flag, raises the player and then resumes falling.
            gameObject.GetComponent<PlayerMovement>().jump = true;
        }
        if (col.gameObject.CompareTag("stop"))
        {
            UIManager.instance.playerSlider.gameObject.SetActive(false);
            UIManager.instance.opponentSlider.gameObject.SetActive(false);
            GetComponent<PlayerMovement>().enabled = false;
            FindObjectOfType<CameraFollow>().falling = false;
            InGameManager.instance.ChangeToFinishState();
            UIManager.instance.loseCanvas.SetActive(true);
            DisableAxeDragEffect();
            PlaySound(SoundManager.instance.lose);
            SDKManager.Ins.RequestAds(AdType.ShowNativeInterstitialAd, 1);
        }
        // Passing the opponent's line removes the opponent and stops distance tracking; the
        // celebration waits for OnTriggerExit.
        if (col.gameObject.CompareTag("opponentFinishLine"))
        {
            UIManager.instance.playerSlider.gameObject.SetActive(false);
            UIManager.instance.opponentSlider.gameObject.SetActive(false);
            GameObject objToDestroy = GameObject.FindGameObjectWithTag("opponent");
            if (objToDestroy != null)
            {
                Destroy(objToDestroy);
            }
            UIManager.instance.calculateDist = false;
            if (FindObjectOfType<OpponentMovement>())
            {
                FindObjectOfType<OpponentMovement>().enabled = false;
            }
        }
        
        if (col.gameObject.CompareTag("floor"))
        {
            ParticleManager.instance.celebrationParticle.Play();
            GetComponent<Animator>().SetBool("dance", true);
            GetComponent<PlayerMovement>().enabled = false;
            // Index 8 is the ninth child of the floor's parent; GetChild throws if there are fewer
            // children.
            col.transform.parent.GetChild(8).GetComponent<Collider>().enabled = false;
            UIManager.instance.winCanvas.SetActive(true);
            if (OpponentMovement.instance)
            {
                OpponentMovement.instance.enabled = false;
            }
            SDKManager.Ins.RequestAds(AdType.ShowNativeInterstitialAd, 1);
        }
        if (col.gameObject.CompareTag("booster"))
        {
            // The player shrinks to nothing over 0.5 s and stops while the booster turns.
            transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetDelay(0.05f);
            GetComponent<PlayerMovement>().speed = 0;
            // Keeps Update from putting -5 back until the launch starts the boost window.
            startTime = float.PositiveInfinity;
            col.transform.DOLocalRotate(new Vector3(-270, 0, 0), 0.5f).SetDelay(0.01f).OnComplete(() =>
            {
                // PlayerMovement moves along world up by speed, so -10 falls twice as fast as the
                // normal -5.
                GetComponent<PlayerMovement>().speed = -10;
                startTime = Time.time;
                // Regrows to 1.07, not to the scale it had at Start.
                transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 1.5f).SetDelay(0.01f);
                fire.Play();
                PlaySound(SoundManager.instance.cannonFiring);
            });
        }
        if (col.gameObject.CompareTag("breakable"))
        {
            PlaySound(SoundManager.instance.obstacleBreaking);
            col.gameObject.SetActive(false);
            // The first child of the breakable's parent is its broken version, shown and then
            // destroyed after 3 seconds.
            GameObject brokenPart = col.transform.parent.GetChild(0).gameObject;
            brokenPart.SetActive(true);
            Destroy(brokenPart, 3f);

        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("opponentFinishLine"))
        {
            ParticleManager.instance.celebrationParticle.Play();
            PlaySound(SoundManager.instance.victory);
            // PlayerMovement checks this flag and no longer plays the wall-break sound on a press.
            GetComponent<PlayerMovement>().isGameFinished = true;
        }
    }
    public void EnableAxeDragEffect()
    {
        // Each object is activated before Play, since Disable deactivated it.
        axeEffect.gameObject.SetActive(true);
        axeEffect.Play();

        axeDragEffect.gameObject.SetActive(true);
        axeDragEffect.Play();
    }
    public void DisableAxeDragEffect()
    {

        axeEffect.gameObject.SetActive(false);
        axeEffect.Stop();

        axeDragEffect.gameObject.SetActive(false);
        axeDragEffect.Stop();
    }
    /// <summary>
    /// Runs every frame, so once the boost window has passed speed is forced back to -5 on every
    /// frame; a booster holds this off from its entry until its launch.
    /// </summary>
    private void Update()
    {
        endTime = Time.time;
        if (endTime - startTime >= boostTime)
        {
            GetComponent<PlayerMovement>().speed = -5;
            fire.Stop();
        }
    }
    /// <summary>
    /// Marks the camera as killed and picks a spawn point 5 above the y of the first child of the
    /// obstacle's parent, or 10 above it for "Circle". It keeps the current x and z. With that
    /// child at y=100, a Circle respawns at y=110 and any other obstacle at y=105. The coroutine
    /// runs on InGameManager.
    /// </summary>
    void PlayerSpawning(GameObject obstacle)
    {
        FindObjectOfType<CameraFollow>().killed = true;
        float stagePos;
        if(obstacle.name == "Circle")
        {
            stagePos = obstacle.transform.parent.GetChild(0).position.y + 5;
        }
        else
        {
            stagePos = obstacle.transform.parent.GetChild(0).position.y;
        }
        Vector3 spawnPos = new Vector3(transform.position.x, stagePos + 5, transform.position.z);
        InGameManager.instance.StartCoroutine(InGameManager.instance.InitiatePlayerSpawn(spawnPos, gameObject));
    }
    public void PlaySound(AudioClip audio)
    {
        SoundManager.instance.PlaySound(audio);
    }

}
