/*
 * While locked, the object keeps whatever direction face gave its right axis. Once unlocked,
 * Update turns it back to the rotation it had at Start over durationSeconds, then locks again.
 */
using UnityEngine;

public class PlayerOrientator : MonoBehaviour
{
    public float durationSeconds = 0.25f;
    Quaternion defaultRotation;
    Quaternion initialRotation;
    protected float speed => 1f / durationSeconds;

    [SerializeField]
    protected float progressSinceUnlocked = 0;

    [SerializeField]
    protected bool orientationLocked = true;
    public bool OrientationLocked
    {
        get
        {
            return orientationLocked;
        }
        set
        {
            // Unlocking snapshots the current rotation and restarts progress, so the return always
            // begins from where the object points now.
            orientationLocked = value;
            if (!value)
            {
                initialRotation = transform.rotation;
                progressSinceUnlocked = 0;
            }
        }
    }

    public void face(Vector3 vector)
    {
        transform.right = vector;
        OrientationLocked = true;
    }

    void Start()
    {
        defaultRotation = GetComponent<Transform>().rotation;
    }

    void Update()
    {
        Transform t = gameObject.GetComponent<Transform>();

        if (!OrientationLocked)
        {
            // Example: durationSeconds 0.25 gives speed 4, so progress reaches 1 after about 0.25
            // seconds. Slerp clamps progress above 1, and the lock is set once it passes 1.
            progressSinceUnlocked += speed * Time.deltaTime;
            t.rotation = Quaternion.Slerp(initialRotation, defaultRotation, progressSinceUnlocked);

            if(progressSinceUnlocked > 1)
            {
                OrientationLocked = true;
            }
        }
    }
}
