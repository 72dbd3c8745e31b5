/*
 * Deals its damage to an Enemy-tagged collider on every physical collision, with no alive check
 * and no self-destruction.
 */
using UnityEngine;

public class dealDamage : MonoBehaviour
{
    public float damage;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Enemy")
        {
            collision.gameObject.GetComponent<combatManager>().TakeDamage(damage);
        }
    }
}
