/*
 * Shows the jiankang canvas object for two seconds, hides it, then opens the saved level three
 * seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    GameObject jiankang;
    IEnumerator Start()
    {
        jiankang = GameObject.Find("Canvas/jiankang");
        yield return  new WaitForSeconds(2);
        jiankang.SetActive(false);
        Invoke(nameof(nextScene),3);
    }

     void nextScene()
    {

        // This test is strictly greater, so with 10 scenes a level1 of 9 still loads scene 9
        // directly. A value of 10 or more loads a random index from 1 to 8.
        if (PlayerPrefs.GetInt("level1", 1) > UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - 1)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Random.Range(1, UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - 1));
        }
        else
        {

            UnityEngine.SceneManagement.SceneManager.LoadScene(PlayerPrefs.GetInt("level1", 1));
        }

    }
    // Update is called once per frame
    void Update()
    {
        
        
    }
}
