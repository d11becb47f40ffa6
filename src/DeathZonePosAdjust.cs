using UnityEngine;

/// <summary>
/// Follows the camera each frame, sitting 0.3 units above its centre while keeping its own depth.
/// </summary>
public class DeathZonePosAdjust : MonoBehaviour
{
    // Start is called before the first frame update

    private CameraController camCtrl;
    private Vector3 adjustedPos;

    private void Start()
    {
        camCtrl = FindObjectOfType<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        adjustedPos = new Vector3(camCtrl.transform.position.x, camCtrl.transform.position.y + .3f, transform.position.z);

        gameObject.transform.position = adjustedPos;
    }
}
