/*
 * Static scene helpers that load scenes by build index, where the target is either a fixed index
 * or an offset from the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageScenes : MonoBehaviour
{
    public static void ExitGame()
    {
        Application.Quit();
    }

    public static void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public static void BackToSoulspace()
    {
        SceneManager.LoadScene(1);
    }

    public static void BackToMainMenu()
    {
        SceneManager.LoadScene(0);
        // Resets the time scale and pause flag so the main menu does not load while frozen.
        Time.timeScale = 1;
        manager.gameIsPaused = false;
    }

    public static void MoveXScenes(int sceneNumber)
    {
        // The offset may be negative: from index 3, an offset of -2 loads index 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + sceneNumber);
    }
}
