/*
 * Keeps a tooltip box under the mouse while it is active. Other scripts set its text and show or
 * hide it.
 */
using UnityEngine;

using TMPro;

public class MouseBox : MonoBehaviour
{
    GameObject mouseBox;
    GameObject textObject;
    
    
    void Start()
    {
        // Both children are found here, so UpdateText and the toggles depend on Start having run.
        mouseBox = transform.Find("MouseBox").gameObject;
        textObject = transform.Find("MouseBox/MouseText").gameObject;
    }

    void Update()
    {
        // The box is moved only while visible, so a hidden box keeps its last position.
        if (mouseBox.activeSelf)
        {
            mouseBox.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        }
    }

    public void UpdateText(string text)
    {
        textObject.GetComponent<TextMeshProUGUI>().text = text;
    }

    public void EnableBox()
    {
        mouseBox.SetActive(true);
    }

    public void DisableBox()
    {
        mouseBox.SetActive(false);
    }
}
