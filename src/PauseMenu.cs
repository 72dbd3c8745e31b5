/*
 * Toggles the pause menu with Escape, freezing or unfreezing the game through manager, unless the
 * inventory is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject menu;

    // Update is called once per frame
    void Update()
    {
        // Escape also closes the inventory, so it is ignored here while manager.inventoryActive is
        // set; InventoryMenu clears that flag 0.1 s after closing.
        if (Input.GetKeyDown(KeyCode.Escape) && !manager.inventoryActive)
        {
            if (manager.gameIsPaused)
            {
                Resume();
            } else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        menu.SetActive(false);
        manager.UnfreezeGame();
    }

    void Pause()
    {
        menu.SetActive(true);
        manager.FreezeGame();
    }
}
