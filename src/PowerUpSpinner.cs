/*
 * Spins the object about its Y axis at spinRate degrees per second, scaled by frame time so the
 * speed is frame-rate independent.
 */
using UnityEngine;

public class PowerUpSpinner : MonoBehaviour
{
    [SerializeField]
    float spinRate;

    public float SpinRate
    {
        get
        {
            return spinRate;
        }

        set
        {
            spinRate = value;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate( new Vector3( 0, spinRate * Time.deltaTime ) );
    }
}
