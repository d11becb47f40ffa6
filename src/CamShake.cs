/*
 * Jitters the camera by random offsets while shakeTimer is nonnegative, turning off
 * CameraController's follow during the shake and back on afterwards.
 */
using UnityEngine;

public class CamShake : MonoBehaviour
{
    public float shakeTimer;
    public float shakeAmount;
    private CameraController camCtrl;

    private void Start()
    {
        camCtrl = GetComponent<CameraController>();
    }

    void Update()
    {
        if(shakeTimer >= 0)

        {
            camCtrl.followPlayer = false;
            Vector2 shakePos = Random.insideUnitCircle * shakeAmount;
            // Offsets add to the current position every frame, so the camera wanders until
            // following resumes and resets it.
            transform.position = new Vector3(transform.position.x + shakePos.x, transform.position.y + shakePos.y, transform.position.z);
            shakeTimer -= Time.deltaTime;
        } else
        {
            camCtrl.followPlayer = true;
        }
    }

    public void ShakeCamera(float _shakeAmount, float _shakeTimer)
    {
        shakeAmount = _shakeAmount;
        shakeTimer = _shakeTimer;
    }
}
