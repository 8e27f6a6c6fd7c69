/*
 * Holds one persistent instance with the game's clips and an AudioSource. Callers pass a clip to
 * PlaySound, which overlaps it via PlayOneShot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip wallBreak;
    public AudioClip cut;
    public AudioClip hammer;
    public AudioClip coin;
    public AudioClip cannonFiring;
    public AudioClip obstacleBreaking;
    public AudioClip lose;
    public AudioClip victory;
    public static SoundManager instance;
    public AudioSource AS;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Only this component is removed; a duplicate's GameObject stays.
            DestroyImmediate(this);
        }
    }
    public void PlaySound(AudioClip audioClip)
    {
        AS.PlayOneShot(audioClip);
    }
    public IEnumerator finalSound()
    {
        yield return new WaitForSeconds(0.4f);
    }
}
