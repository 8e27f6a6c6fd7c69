/*
 * Reloads or advances levels by build index, with the Space key also advancing, and tracks
 * progress in two PlayerPrefs keys that each LoadNextLevel call raises by one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            LoadNextLevel();
        }
    }
    public void LoadNextLevel()
    {

        // With 10 scenes the cutoff is 9: once level1 reaches 9, a random index from 1 to 8 is
        // loaded, since Random.Range excludes its upper int bound.
        if (PlayerPrefs.GetInt("level1", 1) >= UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(Random.Range(1, UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings-1));
            PlayerPrefs.SetInt("level1", PlayerPrefs.GetInt("level1", 1) + 1);

        }
        else
        {

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            PlayerPrefs.SetInt("level1", PlayerPrefs.GetInt("level1", 1) + 1);

        }
        //Increaing number in top of level 记录关卡
        PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber", 1) + 1);

    }


}
