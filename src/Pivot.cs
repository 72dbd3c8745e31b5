/*
 * Turns this object about z each unpaused frame to point at the mouse, and flips the Player-tagged
 * sprite to face that way. On start it applies the sprite held in gameData, if one is set.
 */
using UnityEngine;

public class Pivot : MonoBehaviour
{
    private SpriteRenderer playerSprite;
    // Start is called before the first frame update
    void Start()
    {
        playerSprite = GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>();
        if(gameData.playerSprite != null)
        {
            playerSprite.sprite = gameData.playerSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!manager.gameIsPaused)
        {
            
            Vector3 rotation = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            rotation.Normalize();
            
            float rotateZ = Mathf.Atan2(rotation.y, rotation.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rotateZ);
            
            // Angles past ±90 degrees mean the cursor is left of the pivot. For example, straight
            // left gives Atan2(0, -1) = 180, so the sprite is flipped.
            if(rotateZ > 90 || rotateZ < -90)
            {
                playerSprite.flipX = true;
            }
            else
            {
                playerSprite.flipX = false;
            }
        }
    }
}
