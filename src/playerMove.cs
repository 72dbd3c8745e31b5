/*
 * Applies force to the player's Rigidbody2D for each of W, A, S and D held during a physics step.
 */
using UnityEngine;

public class playerMove : MonoBehaviour
{
    public float moveSpeed;

    private Rigidbody2D player;

    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Rigidbody2D>();

    }

    void FixedUpdate()
    {
        // The checks are independent, so two keys add up to a diagonal push and opposite keys
        // cancel out.
        if (Input.GetKey(KeyCode.W))
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each push is moveSpeed
            // times that step.
            player.AddForce(new Vector2(0, moveSpeed*Time.deltaTime), ForceMode2D.Force);
        }
        if (Input.GetKey(KeyCode.S))
        {
            player.AddForce(new Vector2(0, -moveSpeed*Time.deltaTime), ForceMode2D.Force);
        }
        if (Input.GetKey(KeyCode.A))
        {
            player.AddForce(new Vector2(-moveSpeed*Time.deltaTime, 0), ForceMode2D.Force);
        }
        if (Input.GetKey(KeyCode.D))
        {
            player.AddForce(new Vector2(moveSpeed*Time.deltaTime, 0), ForceMode2D.Force);
        }
    }
}
