/*
 * Spawns the death and splash prefabs for the player and the opponent at positions the caller
 * supplies, through a static instance set by the first ParticleManager to start.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject playeBreakable;
    public GameObject opponentBreakable;
    public GameObject bloodSplashEffect;

    [Header("Sprites")]
    public Sprite playerFlat;
    public Sprite opponentFlat;

    [Header("Particles")]
    public ParticleSystem celebrationParticle;

    public static ParticleManager instance;

    GameObject blood;
    void Start()
    {
        if(!instance)
        {
            instance = this;
        }
    }

    //Create Player Destroy Effect
    public void PlayerDeathEffect(Vector3 pos)
    {
        Instantiate(playeBreakable, pos, Quaternion.identity);
    }

    //Create Opponent Destroy Effect
    public void OpponentDeathEffect(Vector3 pos)
    {
        Instantiate(opponentBreakable, pos, Quaternion.identity);
    }

    //Create Blood Effect
    public void SplashEffect(bool player, float yPos)
    {
        if(player)
        {
            // The player's splash sits at x 0 and the opponent's at x 2.75, and only yPos comes
            // from the caller. Each one is tinted, and its first child's sprite is swapped for the
            // matching flat sprite.
            blood = Instantiate(bloodSplashEffect, new Vector3(0, yPos, 0), Quaternion.identity);
            blood.GetComponent<SpriteRenderer>().color = new Color(0.25f, 0.6f, 0.35f, 1);
            blood.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = playerFlat;
        }

        if(!player)
        {
            blood = Instantiate(bloodSplashEffect, new Vector3(2.75f, yPos, 0), Quaternion.identity);
            blood.GetComponent<SpriteRenderer>().color = new Color(1f, 0.47f, 0f, 1);
            blood.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = opponentFlat;
        }

        // blood holds the splash created in this call, which is destroyed after four seconds.
        Destroy(blood, 4);
    }
}
