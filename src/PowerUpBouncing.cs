using UnityEngine;

public class PowerUpBouncing : MonoBehaviour
{
    [SerializeField]
    float bounceAmount;
    [SerializeField]
    float bounceSpeed;

    float progress;

    public float BounceAmount
    {
        get
        {
            return bounceAmount;
        }

        set
        {
            bounceAmount = value;
        }
    }

    public float BounceSpeed
    {
        get
        {
            return bounceSpeed;
        }

        set
        {
            bounceSpeed = value;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // progress is in radians, so a bounceSpeed of 2π gives one cycle per second. The change in
        // the offset is added to the position each frame, so it bobs bounceAmount about its place.
        float previousOffset = bounceAmount * Mathf.Sin( progress );
        progress += bounceSpeed * Time.deltaTime;
        transform.position += new Vector3( 0, bounceAmount * Mathf.Sin( progress ) - previousOffset );
    }
}
