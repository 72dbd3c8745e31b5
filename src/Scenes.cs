/*
 * Instance versions of the scene helpers in ManageScenes, except that BackToSoulspace here also
 * unfreezes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scenes : MonoBehaviour
{
    public void ExitGame()
    {
        Application.Quit();
    }

    public void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void BackToSoulspace()
    {
        SceneManager.LoadScene(1);
        // Without this, a scene loaded from the frozen pause menu would keep a time scale of 0.
        manager.UnfreezeGame();
    }
}
