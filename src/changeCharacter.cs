/*
 * Copies its own sprite onto whatever object collides with it.
 */
using UnityEngine;

public class changeCharacter : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        collision.gameObject.GetComponent<SpriteRenderer>().sprite = this.GetComponent<SpriteRenderer>().sprite;
    }

}
