/*
 * Moves the player levelChange scenes away from the current one when they enter this trigger, and
 * records the player's sprite in gameData.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public int levelChange;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ManageScenes.MoveXScenes(levelChange);
            // LoadScene finishes on a later frame, so the collider's object still exists when its
            // sprite is read here.
            gameData.playerSprite = collision.gameObject.GetComponent<SpriteRenderer>().sprite;
        }
    }
}
