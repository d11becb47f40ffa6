/*
 * Drives the trail and lightning effects from the player's counters. Each frame it reads slash
 * counts from SlashBehaviour and jumps from PlayerController, and clears a trail whose action is
 * used up. A maxSlashes of 9999 marks super mode, which tints the background, keeps the regular
 * trails cleared and plays the lightning particles for waitTimerforLightning seconds once per
 * super period. Leaving super mode restores the background and lets the lightning fire again.
 */
using UnityEngine;


public class TrailWidthRandomizer : MonoBehaviour
{
    [SerializeField]
    bool superOn;
    /// <summary>
    /// True while lightning may still fire in the current super period; the timer clears it, and
    /// leaving super mode sets it again.
    /// </summary>
    bool superShot = true;

    public GameObject REGRed;
    
    public GameObject REGWhite;
    public GameObject SUPRed;
    public GameObject Lightning;
    public CanvasRenderer Background;
    

     public float waitTimerforLightning;

    private Color ColorSuperON;
    private Color ColorSuperOFF;

    private TrailRenderer REGRedTrail;
    private TrailRenderer REGWhiteTrail;
    private TrailRenderer SUPRedTrail;
    private TrailRenderer SUPWhiteTrail;
    private ParticleSystem LightningEmitter;
    private float time2;



    public PlayerController jumpCheck;
    public SlashBehaviour   slashCheck;
    // Start is called before the first frame update
    void Start()
    {
      
        ColorSuperOFF.r= 255f;
        ColorSuperOFF.g= 255f;
        ColorSuperOFF.b= 255f;
        ColorSuperOFF.a=1f;

        // Semi-transparent dark tint (150, 0, 75 of 255) applied only while the power-up lasts.
        ColorSuperON.r= 150f / 255f;
        ColorSuperON.g= 0f;
        ColorSuperON.b=75f / 255f;
        ColorSuperON.a= 0.3f;

        // Start forces this off whatever the inspector holds, so the first super frame always
        // applies the tint.
        superOn = false;
        

        
     
       

      
          Background.SetColor(ColorSuperOFF);

     LightningEmitter =  Lightning.GetComponent<ParticleSystem>();
    SUPRedTrail = SUPRed.GetComponent<TrailRenderer>();
    REGRedTrail = REGRed.GetComponent<TrailRenderer>();
    REGWhiteTrail = REGWhite.GetComponent<TrailRenderer>();
        LightningEmitter.Stop();

    // Falls back to a scene search when the references are not set in the inspector.
    if (!jumpCheck){
        jumpCheck = FindObjectOfType<PlayerController>();
    }
    if (!slashCheck){
        slashCheck = FindObjectOfType<SlashBehaviour>();
    }
    }

    // Update is called once per frame
    void Update()
    {
     

       
    
    
    
    if (slashCheck.maxSlashes == 9999){
            if (!superOn){


   
          // The tint is applied only on the frame super mode begins, not every frame.
          Background.SetColor(ColorSuperON);
             superOn = true;

            }
          
       REGRedTrail.Clear();
        REGWhiteTrail.Clear();

        // In super mode, only the super trail depends on the slash count; the regular trails are
        // cleared above regardless.
        if (slashCheck.availableSlashes <= 0)
        {   SUPRedTrail.Clear(); }
      
        if (superShot && slashCheck.maxSlashes == 9999){
     LightningEmitter.Play();
      time2 += Time.deltaTime;
    
 // With waitTimerforLightning at 1.5, time2 builds up over about 1.5 seconds of super frames, then
 // the emitter stops and superShot turns false, so the lightning does not play again until super
 // mode ends and starts again.
 if (time2 >= waitTimerforLightning)
        {
            time2 = 0.0f;
            LightningEmitter.Stop();
            superShot = false;
        }
    }
     
    }
    else{

          if (superOn){
            
         
                // The background is restored only on the first frame after super mode ends, and
                // that frame also lets the lightning fire again.
                Background.SetColor(ColorSuperOFF);
                superShot = true;
            }
            


        
        superOn = false;
        SUPRedTrail.Clear();

      
        // Outside super mode, the white trail follows the jumps left and the red trail follows the
        // slashes left.
        if (jumpCheck.currentPlayerState.availableJumps <= 0){
        REGWhiteTrail.Clear();}

        if (slashCheck.availableSlashes <= 0){
               REGRedTrail.Clear(); }
        
    }

    
    }
}
