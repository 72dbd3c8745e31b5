using UnityEngine;
using TMPro;

/// <summary>
/// Shows survival time and starts enemy spawning.
/// </summary>
public class Timer : MonoBehaviour
{
    TextMeshProUGUI m_TextMeshProUGUI;
    manager manager;

    // Start is called before the first frame update
    void Start()
    {
        m_TextMeshProUGUI = GetComponent<TextMeshProUGUI>();
        this.manager = GameObject.Find("Manager").GetComponent<manager>();
        // Spawning starts from Timer.Start, so the scene needs a Timer to spawn enemies.
        this.manager.StartEnemySpawns();
    }

    // Update is called once per frame
    void Update()
    {
        m_TextMeshProUGUI.text = Time.timeSinceLevelLoad.ToString("n2");
    }
}
