using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy health, contact damage and chest drop on death.
/// </summary>
public class combatManager : MonoBehaviour
{
    public float maxHealthPoints;
    public float damage;
    public float damageInterval;
    public GameObject chest;
    private Slider healthbar;
    private float currentHealthPoints;
    private float hitCooldown;
    private RectTransform enemyTransform;
    private manager manage;

    // Start is called before the first frame update
    void Start()
    {
        currentHealthPoints = maxHealthPoints;
        healthbar = transform.Find("Healthbar Canvas/Healthbar Slider").GetComponent<Slider>();
        healthbar.maxValue = maxHealthPoints;
        healthbar.value = maxHealthPoints;
        // The bar stays hidden until the first hit.
        healthbar.gameObject.SetActive(false);
        hitCooldown = 0;
        enemyTransform = this.gameObject.GetComponent<RectTransform>();
        manage = GameObject.Find("Manager").GetComponent<manager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in scaled time, so the cooldown pauses while the game is frozen.
        if (hitCooldown > 0)
        {
            hitCooldown -= Time.deltaTime;
        }
    }

    // Method for damaging an enemy. To use:
    // enemy.TakeDamage(30);
    // In this example, the enemy will take 30 damage. No damage type and reduction is used yet
    public void TakeDamage(float damage)
    {
        healthbar.gameObject.SetActive(true);
        currentHealthPoints -= damage;
        healthbar.value = currentHealthPoints;
        if (currentHealthPoints <= 0)
        {
            // The manager throttles drops globally, so only some kills produce a chest.
            if (manage.ShouldDropChest())
                Instantiate(chest, enemyTransform.position, enemyTransform.rotation);
            Destroy(this.gameObject);
        }
    }

    // Method describing whether the enemy should be alive or not
    // Example use:
    // enemy.TakeDamage(galaxyBrainSword);
    // if(enemy.IsAlive() == false) { scoreboard.addScore(enemy.maxHealthPoints * 2) }
    public bool IsAlive()
    {
        return currentHealthPoints > 0;
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // Damage repeats while touching, at most once per damageInterval seconds.
        if (collision.collider.tag == "Player" && hitCooldown <= 0)
        {
            collision.gameObject.GetComponent<playerCombatManager>().TakeDamage(damage);
            hitCooldown = damageInterval;
        }
    }
}
