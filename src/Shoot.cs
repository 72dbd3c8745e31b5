using UnityEngine;

/// <summary>
/// Holds no behaviour. Firing is done by Weapon.Shoot.
/// </summary>
public class Shoot : MonoBehaviour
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
