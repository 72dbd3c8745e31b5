/*
 * Sets the camera's x and y to the player's position every frame.
 */
using UnityEngine;

public class followPlayerCam : MonoBehaviour
{
    public GameObject Player;
    private Camera Cam;

    void Start()
    {
        Cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // z is fixed at -1 rather than copied from the player, so the camera keeps its depth.
        Cam.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, -1);
    }
}
