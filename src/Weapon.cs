/*
 * Runs the player's weapon from three parts: a core for energy, a circuit for fire rate and
 * damage, and a prism for projectile count, speed, lifespan and spread. Start rolls parts until
 * one volley is affordable. UpdateStats copies the part values in. Update fires while Fire1 is
 * held, spends energy per projectile and recharges it into the energy bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour
{
    public float fireRate;
    public float speed;
    public float damage;
    public float lifespan;
    public float spread;
    public int projectilesPerShot;
    public float energyCapacity;
    public float energyRechargeRate;
    /// <summary>
    /// Spread with negative values clamped to zero, used for the random aim offset.
    /// </summary>
    private float effectiveSpread;
    private float currentEnergy;
    /// <summary>
    /// Energy per projectile, derived from damage in UpdateStats.
    /// </summary>
    private float projectileCost;
    public Core core;
    public Circuits circuit;
    public Prism prism;
    private Slider energybar;

    public SpriteRenderer coreObject;
    public SpriteRenderer prismObject;
    public SpriteRenderer circuitObject;

    public GameObject projectilePrefab;

    private Transform firePoint;
    private Rigidbody2D player;
    /// <summary>
    /// Time.time value before which no new volley may fire.
    /// </summary>
    private float fireCooldown;

    // Start is called before the first frame update
    void Start()
    {
        firePoint = transform.GetChild(0);
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        energybar = GameObject.Find("Player UI/Energybar Slider").GetComponent<Slider>();
        coreObject = transform.Find("WeaponSprites/Core").GetComponent<SpriteRenderer>();
        prismObject = transform.Find("WeaponSprites/Prism").GetComponent<SpriteRenderer>();
        circuitObject = transform.Find("WeaponSprites/Circuit").GetComponent<SpriteRenderer>();
        // Must come after the lookups above, since UpdateStats writes to the sprite renderers and
        // the energy bar.
        GenerateParts();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Fire1"))
        {
            if (Time.time >= fireCooldown && !manager.gameIsPaused)
            {
                // The whole volley must be affordable: 3 projectiles at cost 0.2 need 0.6 energy,
                // otherwise nothing fires.
                if(currentEnergy >= projectilesPerShot * projectileCost)
                {
                    Shoot();
                    energybar.value = currentEnergy;
                }
            }
        }

        if(currentEnergy < energyCapacity)
        {
            currentEnergy = currentEnergy + energyRechargeRate * Time.deltaTime;
            // Clamps so that a long frame cannot push energy past capacity.
            if(currentEnergy > energyCapacity)
            {
                currentEnergy = energyCapacity;
            }
            energybar.value = currentEnergy;
        }
    }

    void Shoot()
    {
        Vector3 playerVelocity = new Vector3(player.velocity.x, player.velocity.y, 0);
        // Allows one volley per 1/fireRate seconds; fireRate 4 gives a shot every 0.25 s.
        fireCooldown = Time.time + 1 / fireRate;
        for (int i = 0; i < projectilesPerShot; i++)
        {
            // Each projectile gets its own random offset within ±effectiveSpread/2 around the fire
            // point's z angle; spread 20 gives ±10 degrees.
            Quaternion rotAdd = Quaternion.Euler(0f, 0f, firePoint.eulerAngles.z + Random.Range(-effectiveSpread / 2f, effectiveSpread / 2f));
            float currentSpeed = speed * Random.Range(0.9f, 1.1f);
            GameObject projectile = Instantiate(projectilePrefab, firePoint.position, rotAdd);
            // The projectile moves along its rotated up axis at a speed jittered by ±10%, plus
            // half the player's velocity.
            projectile.GetComponent<Rigidbody2D>().velocity = projectile.GetComponent<Transform>().up * currentSpeed + 0.5f * playerVelocity;
            projectile.GetComponent<Projectile>().damage = damage;
            projectile.GetComponent<Projectile>().lifespan = lifespan;
            currentEnergy = currentEnergy - projectileCost;
        }
    }

    void GenerateParts()
    {
        int luck = 5;
        // Rerolls all three parts together, each with the same luck, until CheckCanShoot passes.
        do
        {
            core = ScriptableObject.CreateInstance<Core>();
            core.luck = luck;
            core.init();

            circuit = ScriptableObject.CreateInstance<Circuits>();
            circuit.luck = luck;
            circuit.init();

            prism = ScriptableObject.CreateInstance<Prism>();
            prism.luck = luck;
            prism.init();

        } while (!CheckCanShoot());

        UpdateStats();
        // Starts with a full charge once capacity is known.
        currentEnergy = energyCapacity;
    }

    public void UpdateStats()
    {
        fireRate = circuit.fireRate;
        speed = prism.projectileSpeed;
        damage = circuit.power;
        lifespan = prism.projectileLifespan;
        spread = prism.projectileSpread;
        projectilesPerShot = prism.projectileNumber;
        energyCapacity = core.capacity;
        energyRechargeRate = core.rechargeRate;
        // Example: power 20 gives 0.2 energy per projectile.
        projectileCost = damage/100f;
        if (spread >= 0f)
            effectiveSpread = spread;
        else
            effectiveSpread = 0f;
        

        coreObject.sprite = core.appearance;
        prismObject.sprite = prism.appearance;
        circuitObject.sprite = circuit.appearance;

        energybar.maxValue = energyCapacity;
        // Each call resets the bar display to full.
        energybar.value = energyCapacity;
    }

    bool CheckCanShoot()
    {
        // Capacity must exceed one full volley's cost. For example, capacity 25 against 2
        // projectiles at power 50 (cost 1.0) passes.
        if(core.capacity > prism.projectileNumber * (circuit.power / 100f))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
