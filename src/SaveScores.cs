using UnityEngine;

/// <summary>
/// Empty component; scores are handled by the static Scores class.
/// </summary>
public class SaveScores : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
