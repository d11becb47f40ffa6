using UnityEngine;

/// <summary>
/// Toggles the object back and forth along local Z once per period, making it flicker.
/// </summary>
public class TrailTransformer1 : MonoBehaviour
{
    bool switcher = false;
    public float interpolationPeriod = 0.1f;
    public float value;
    private float time = 0.0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
        time += Time.deltaTime;

        // Resetting to zero drops any overshoot, so periods drift slightly longer than the
        // interval.
        if (time >= interpolationPeriod){
            time = 0.0f;
            // Alternating signs means two toggles return the object to where it started.
            if(switcher)
            {
          transform.Translate(0, 0, value);
          switcher = false;
            }
            else
            {
                transform.Translate(0, 0, -value);
                switcher =true;
            }

         
       
      
        }

        
      
      
    }
}
