/*
 * Holds the level's State and the positions shared with the part-merging scripts, which reach it
 * through the static instance. Start picks the brick textures for the current build index, and
 * StartGame switches to PLAYING and schedules repeated ToInster2 calls. Each spawn coroutine
 * records where a character was destroyed and where it will reappear, then hides the character and
 * brings it back at that point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameManager : MonoBehaviour
{
    [Header("Materials")]
    public Material defaultBrickMat;
    public Material defaultBrickDarkMat;

    [Header("Texture2D array")]
    public Texture2D[] newBrickText;
    public Texture2D[] newBrickDarkText;

    public GameObject player;
    public GameObject opponent;

    public State state;
    public enum State
    {
        WAITING,
        STARTED,
        PLAYING,
        PLAYER_SPAWN,
        FINISH_REACH,
        END
    }

    public static InGameManager instance;

    [HideInInspector] public Vector3 playerPartsMergePos;
    [HideInInspector] public Vector3 playerDestroyedPos;
    [HideInInspector] public Vector3 opponentPartsMergePos;
    [HideInInspector] public Vector3 opponentDestroyedPos;

    void Start()
    {
        // Only the first instance to run Start is kept, and a later one leaves the existing
        // reference alone.
        if(!instance)
        {
            instance = this;
        }
        ChangeBrickColor();
    }

    //Spawned when player reaches finish line;
    public void ChangeToFinishState()
    {
        state = State.FINISH_REACH;
    }

    public void StartGame()
    {
        state = State.PLAYING;
        FindObjectOfType<PlayerMovement>().GameStarted();
        StartCoroutine(UIManager.instance.EnableDisableHoldToSlowText());
        // The method is looked up by name, so renaming ToInster2 stops the calls. The first call
        // comes 15 seconds after StartGame, then one every 30 seconds (15, 45, 75 and so on).
        InvokeRepeating("ToInster2", 15, 30);
    }

    /// <summary>
    /// 显示原生插屏
    /// </summary>
    void ToInster2()
    {
        SDKManager.Ins.RequestAds(AdType.ShowNativeInterstitialAd, 2);
    }

    #region Player/Opponent Spawning after real death
    public IEnumerator InitiatePlayerSpawn(Vector3 spawnPos, GameObject player)
    {
        // Merge reads both fields to send each part outward from the destroyed position and back
        // toward the spawn point.
        playerDestroyedPos = player.transform.position;
        playerPartsMergePos = spawnPos;

        player.GetComponent<PlayerMovement>().falldown = false;
        player.GetComponent<PlayerMovement>().drag = true;
   
        // The player stays hidden for 2.1 seconds, then reappears at spawnPos and waits 0.7
        // seconds more before movement is restored, 2.8 seconds in all.
        player.SetActive(false);
        yield return new WaitForSeconds(2.1f);
        player.SetActive(true);
        FindObjectOfType<CameraFollow>().killed = false;
        player.transform.position = spawnPos;
        yield return new WaitForSeconds(0.7f);
        player.GetComponent<PlayerController>().DisableAxeDragEffect();
        player.GetComponent<PlayerMovement>().falldown = true;
        player.GetComponent<PlayerMovement>().drag = false;
        player.GetComponent<PlayerMovement>().RecordStartTime();
        state = State.PLAYING;


    }
    public IEnumerator InitiateOpponentSpawn(Vector3 spawnPos, GameObject opponent)
    {
        opponentDestroyedPos = opponent.transform.position;
        opponentPartsMergePos = spawnPos;

        opponent.SetActive(false);
        yield return new WaitForSeconds(2.1f);
        opponent.SetActive(true);
        if (opponent != null)
        {
            opponent.transform.position = spawnPos;
        }
        yield return new WaitForSeconds(1f);
        opponent.GetComponent<OpponentMovement>().respawned = true;

      

    }
    #endregion
    void ChangeBrickColor()
    {
        int lvlNum = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        // Build indices fall into bands of five: 1–5 use texture slot 0, 6–10 use slot 1, and so
        // on up to 21–29 for slot 4, so index 13 takes slot 2. Index 0, or 30 and above, matches
        // no band and keeps the current textures.
        if (lvlNum >= 1 && lvlNum < 6)
        {
            defaultBrickMat.mainTexture = newBrickText[0];
            defaultBrickDarkMat.mainTexture = newBrickDarkText[0];
        }
        if (lvlNum >= 6 && lvlNum < 11)
        {
            defaultBrickMat.mainTexture = newBrickText[1];
            defaultBrickDarkMat.mainTexture = newBrickDarkText[1];
        }
        if (lvlNum >= 11 && lvlNum < 16)
        {
            defaultBrickMat.mainTexture = newBrickText[2];
            defaultBrickDarkMat.mainTexture = newBrickDarkText[2];
        }
        if (lvlNum >= 16 && lvlNum < 21)
        {
            defaultBrickMat.mainTexture = newBrickText[3];
            defaultBrickDarkMat.mainTexture = newBrickDarkText[3];
        }
        if (lvlNum >= 21 && lvlNum < 30)
        {
            defaultBrickMat.mainTexture = newBrickText[4];
            defaultBrickDarkMat.mainTexture = newBrickDarkText[4];
        }

    }
}
