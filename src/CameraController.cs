/*
 * Moves the camera sideways with the player while followPlayer is set, keeping the horizontal gap
 * from the start and a fixed starting height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public PlayerController thePlayer;
    CamShake camShake;
    Vector3 lastPlayerPosition;
    float distanceToMove;

    public bool followPlayer;

    float playerPosX;
    float playerPosY;
    float posX_offSet;
    float posY_offSet;
    float init_posY;

    // Start is called before the first frame update
    void Start()
    {
        camShake = GetComponent<CamShake>();
        thePlayer = FindObjectOfType<PlayerController>();        
        lastPlayerPosition.x = thePlayer.transform.position.x;
        playerPosX = thePlayer.transform.position.x;

        // Example: player at x 2 and camera at x -3 give an offset of 5, so a player at x 10 later
        // puts the camera at x 5.
        posX_offSet = playerPosX - transform.position.x;
        posY_offSet = thePlayer.transform.position.y - transform.position.y;
        init_posY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // CamShake sets this flag on every frame, so following pauses during a shake.
        if (followPlayer)
        {
            playerPosX = thePlayer.transform.position.x;
            playerPosY = thePlayer.transform.position.y;
            transform.position = new Vector3(playerPosX - posX_offSet, init_posY, transform.position.z);
        } 
        
    }

    
}
