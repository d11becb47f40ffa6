/*
 * Every interpolationPeriod seconds, snaps both trail objects back to OrigTransform's position and
 * moves them the same random distance along their local z. The sign alternates on each tick, so
 * the trails jitter back and forth around the origin.
 */
using UnityEngine;

public class TrailTransformer2 : MonoBehaviour
{
    bool switcher = false;
    public float interpolationPeriod = 0.1f;
    private float time = 0.0f;
    float randomNumber;

    public float RandomLow;
    public float RandomHigh;

    public GameObject trail1;
    public GameObject trail2;

    public GameObject OrigTransform;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
        time += Time.deltaTime;

        // A new number is drawn every frame, but only the one drawn on a tick frame is used.
        randomNumber = Random.Range(RandomLow,RandomHigh);
     

        if (time >= interpolationPeriod){
            // Resetting to zero drops any overshoot: with a period of 0.1 and a tick at 0.13, the
            // next tick is timed from 0, not from 0.03.
            time = 0.0f;
            if(switcher)
            {
                trail1.transform.position =  OrigTransform.transform.position;
                trail2.transform.position = OrigTransform.transform.position;
                // Translate works in the trail's own space, so the offset follows each trail's
                // rotation.
                trail1.transform.Translate(0, 0,-randomNumber);
                trail2.transform.Translate(0, 0,-randomNumber);


                switcher = false;
            }
            else
            {
                trail1.transform.position =  OrigTransform.transform.position;
                trail2.transform.position = OrigTransform.transform.position;
                trail1.transform.Translate(0, 0, randomNumber);
                trail2.transform.Translate(0, 0, randomNumber);
                

                switcher =true;
            }

         
       
      
        }

        
      
      
    }
}
