using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playerCombatManager : MonoBehaviour
{
    public float maxHealthPoints;
    public float damage;
    private Slider healthbar;
    private float currentHealthPoints;

    // Start is called before the first frame update
    void Start()
    {
        currentHealthPoints = maxHealthPoints;
        healthbar = GameObject.Find("Player UI/Healthbar Slider").GetComponent<Slider>();
        healthbar.maxValue = maxHealthPoints;
        healthbar.value = maxHealthPoints;
    }

    // Method for damaging player. To use:
    // player.TakeDamage(30);
    // In this example, the player will take 30 damage. No damage type and reduction is used yet
    public void TakeDamage(float damage)
    {
        currentHealthPoints -= damage;
        healthbar.value = currentHealthPoints;
        if (currentHealthPoints <= 0)
        {
            // end the game
            Scores.SaveScore(Time.timeSinceLevelLoad, SceneManager.GetActiveScene().buildIndex - 1);
            SceneManager.LoadScene(1);
        }
    }
}
