/*
 * Pushes the enemy toward the player each physics step and flips its sprite based on which side of
 * the player it is on.
 */
using UnityEngine;

public class enemyMove : MonoBehaviour
{
    public float speed;

    private Transform position;
    private Rigidbody2D movement;
    private SpriteRenderer renderer;
    private Transform player;
    // Start is called before the first frame update
    void Start()
    {
        movement = GetComponent<Rigidbody2D>();
        position = GetComponent<Transform>();
        renderer = GetComponent<SpriteRenderer>();

        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void FixedUpdate()
    {
        // The offset is divided by the distance, which makes a unit direction, so the push is
        // speed times the step time whether the player is near or far.
        movement.AddForce((player.position - position.position) * (1/Vector2.Distance(player.position, position.position)) * speed * Time.deltaTime);

        // flipX stays off while the enemy is to the right of the player and is turned on
        // otherwise.
        if (position.position.x > player.position.x)
        {
            renderer.flipX = false;
        } else {
            renderer.flipX = true;
        }
    }
}
