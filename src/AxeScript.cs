/*
 * Runs the win sequence when this object stays in a finish-line trigger while the player's
 * fallTime is zero: the game enters its finish state, player movement stops, the finish line's
 * cost is added to the UI as coins, and the player tweens 0.8 units back along local Z before the
 * win canvas shows and an ad is requested.
 */
using UnityEngine;
using DG.Tweening;

public class AxeScript : MonoBehaviour
{
    private  GameObject player;
    OpponentMovement opponentMovement;
    PlayerMovement playerMovement;
    private float tempVal;
    GameObject stopPlace;
    // Start is called before the first frame update
    void Start()
    {
        stopPlace = GameObject.FindGameObjectWithTag("stop");
        playerMovement = FindObjectOfType<PlayerMovement>();
        player = GameObject.FindGameObjectWithTag("Player");
        opponentMovement = FindObjectOfType<OpponentMovement>();
    }

    private void Update()
    {
        
    }
    private void OnTriggerStay(Collider col)
    {
        
        if (col.gameObject.CompareTag("finishLine") && playerMovement.fallTime == 0)
        {
            InGameManager.instance.ChangeToFinishState();
            playerMovement.enabled = false;
            IFinishLine finishLine = col.GetComponent<IFinishLine>();
            if(finishLine != null)
            {
                int finishCoins = finishLine.ReturnCost();
                UIManager.instance.AddFinishCoins (finishCoins);
            }

            // Turning off this BoxCollider stops it from reporting further stays, so the finish
            // steps run once instead of every physics step.
            GetComponent<BoxCollider>().enabled = false;
            if (stopPlace)
            {
                stopPlace.SetActive(true);
            }
            col.GetComponent<MoveForward>().Move();
            player.transform.DOLocalMoveZ(player.transform.localPosition.z - 0.8f, 1.5f).SetDelay(0.5f).OnComplete(CheckForOpponent);
        }
    }

    void CheckForOpponent()
    {
        UIManager.instance.winCanvas.SetActive(true);

        // SDK Call...
        SDKManager.Ins.RequestAds(AdType.ShowNativeInterstitialAd, 1);


    }
}
