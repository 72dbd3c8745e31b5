/*
 * Fills the attached TextMeshPro label with the top-five score table once, when the object starts.
 */
using UnityEngine;
using TMPro;

public class DisplayScores : MonoBehaviour
{
    void Start()
    {
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
        text.text = Scores.LoadTopFive();
    }
}
