/*
 * Carries the damage and lifespan that Weapon assigns, and removes itself once the lifespan runs
 * out. When it touches a living Enemy-tagged collider, it deals that damage and destroys itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{

    public float damage;
    public float lifespan;
    public Sprite appearance;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after Instantiate returns, so Weapon has already set lifespan by then.
        Destroy(gameObject, lifespan);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Dead enemies are ignored, so the projectile is not consumed by them.
        if(collision.tag == "Enemy" && collision.gameObject.GetComponent<combatManager>().IsAlive())
        {
            collision.gameObject.GetComponent<combatManager>().TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
