/*
 * Drives the runner each frame. It forces horizontal speed from currentPlayerState, raises speed
 * at distance checkpoints, reads ground from the PlayerGroundCheck list, and turns touches into
 * TryJump or SlashBehaviour.TrySlash calls, passing the state by ref so slash counts flow back.
 * After input it settles enemy kills, then advances the slash, then refills jumps and slashes on
 * the ground. KillPlayer runs DoPreDeath (camera shake, time slowdown, state reset, collider off)
 * and disables the component. OnPlayerRevive undoes this at the death implementation's respawn
 * point, while DoDeath hands off to that implementation and to the scene reset actions.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using WelveDor.Utilities;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// ResetJumps clears this and a tween sets it again 0.3 seconds later, so grounded refills
    /// happen at most once in that window.
    /// </summary>
    private bool canJumpReset = true;
	/// <summary>
	/// These defaults are replaced from SettingsManager in OnEnable.
	/// </summary>
	private float touchWindow = 0.05f;
    private float dragThreshold = 50f;
    public float deathSlowdownDuration = 0.25f;
	public Text debugText;

    public Camera Cam;
    public SlashBehaviour slashBehaviour;

    public Text displaytouchphase;
    public Text displaytouchcount1;
    public Text displayreset;
    public Text successful1;
    public Text failed1;

    public PlayerState basePlayerState;
    public PlayerState currentPlayerState;
    public Vector2 initialVelocity;
    public float antiGravDuration = 3f;
    public float antiGravMin = 3f;
    public PlayerGroundCheck[] groundCheckers;
    
    [SerializeField]
    private A_DeathImplementation deathImplementation;

    /// <summary>
    /// Screen-space start of the current swipe; it is restarted whenever touchWindow elapses
    /// without a slash.
    /// </summary>
    private Vector2 initTouchPosition;
    private Vector2 touchResultant = Vector2.zero;

    public float jumpTime;
    private float jumpTimeCounter;

    private Rigidbody2D myRigidBody;
    [SerializeField]
    public Animator myAnimator;

    public GameManager theGameManager;

    private bool isJumping;

    public AudioSource jumpSound;
    public AudioSource deathSound;

    public GameObject tut_TrialRed;
    public GameObject tut_TrailWhite;
    bool TouchMoved = false;
    float BaseGravity;
    private BoxCollider2D myCollider;


    public GameObject jumptoggle;

    Sequence postJumpStateSequence;
    public bool isStationary = false;

    float touchTime;
    /// <summary>
    /// Blocks a second slash from the same swipe until a new touch begins.
    /// </summary>
    bool touchComplete;
    Touch j_touch;
    Touch s_touch;
    bool j_registered;
    bool s_registered;

    /// <summary>
    /// Falls back to the first A_DeathImplementation among the children and enables its collider.
    /// </summary>
    public void DefaultDeathImplementation()
    {
        deathImplementation = GetComponentInChildren<A_DeathImplementation>();
        deathImplementation.GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// A null argument is ignored; otherwise the new implementation is enabled and takes over
    /// respawn location and death handling.
    /// </summary>
    public void ChangeDeathImplementations(A_DeathImplementation deathImplementation)
    {
        if (deathImplementation)
        {
            deathImplementation.enabled = true;
            this.deathImplementation = deathImplementation;
        }

    }

    public bool IsSlashing 
    {
        get 
        {
            return slashBehaviour.IsSlashing;
        }
    }
    
    public bool IsImmortal 
    {
        get 
        {
            return slashBehaviour.IsImmortal;
        }
    }

    // Use this for initialization
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        myCollider = GetComponent<BoxCollider2D>();

        if (deathImplementation == null)
        {
            DefaultDeathImplementation();
        }
        // This repeats the collider enable so that a serialized implementation gets it too.
        deathImplementation.GetComponent<Collider2D>().enabled = true;

        // currentPlayerState is the working state changed by movement, jumps and slashes;
        // DoPreDeath assigns basePlayerState back to it.
        currentPlayerState = basePlayerState;
        myRigidBody.velocity = initialVelocity;
        BaseGravity = myRigidBody.gravityScale;
        isJumping = false;

        // Pushes the slash-related values of the starting state into SlashBehaviour.
        slashBehaviour.ApplyPlayerState(currentPlayerState);
    }

    private void OnEnable()
    {
        // Runs on every enable, including the re-enable in OnPlayerRevive, so setting changes take
        // effect on revive.
        var settings = SettingsManager.Instance;
        dragThreshold = settings.DragThreshold;
        touchWindow = settings.TouchWindow;
    }


    void Update()
    {   
        // Speed and speedup distance are zeroed every frame, so the checkpoint below stops
        // advancing and the speed stays 0.
        if (isStationary)
        {
            stopPlayer();
        }



        // A timeScale of 0 blocks both input paths and TryJump.
        if (Time.timeScale == 0)
        {
            currentPlayerState.controlEnabled = false;
        }
        else
        {
            currentPlayerState.controlEnabled = true;
        }

        if (currentPlayerState.availableJumps >= 1)
        {
            jumptoggle.SetActive(true);
        }
        else if (currentPlayerState.availableJumps <= 0)
        {
            jumptoggle.SetActive(false);
        }

        // Horizontal speed is forced every frame from the state, while the vertical component left
        // by gravity and jumps is kept.
        myRigidBody.velocity = new Vector2(currentPlayerState.speed, myRigidBody.velocity.y);

        currentPlayerState.grounded = groundCheckers.Any(groundCheck => groundCheck.IsGrounded);

        // Example: speed 10, multiplier 1.1, per-speedup distance 100 and checkpoint 100. Passing
        // x 100 moves the checkpoint to 200, the distance to 110 and the speed to 11, capped at
        // maxSpeed. The next trigger is at 200, after which the checkpoint becomes 310.
        if (transform.position.x > currentPlayerState.speedUpCheckpoint)
        {
            currentPlayerState.speedUpCheckpoint += currentPlayerState.distanceTravelledPerSpeedup;
            currentPlayerState.distanceTravelledPerSpeedup
                = currentPlayerState.distanceTravelledPerSpeedup * currentPlayerState.speedMultiplier;
            currentPlayerState.speed = currentPlayerState.speed * currentPlayerState.speedMultiplier;
            currentPlayerState.speed 
                = currentPlayerState.speed > currentPlayerState.maxSpeed ? currentPlayerState.maxSpeed : currentPlayerState.speed;
        }

        if (currentPlayerState.controlEnabled)
        {
            bool mobileControls = SettingsManager.Instance.TapSlashToggle;

            // Tap mode: each new touch slashes toward its world point unless it lands on UI, and a
            // touch on the UI object named JumpButton jumps.
            if (mobileControls)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (!IsTouchOverUIObject(touch.position) && touch.phase == TouchPhase.Began)
                    {
                        slashBehaviour.TrySlash(Cam.ScreenToWorldPoint(touch.position), ref currentPlayerState);
                    }
                    else if (IsTouchOverUIObject(touch.position, "JumpButton") && touch.phase == TouchPhase.Began)
                    {
                        TryJump();
                    }
                }

            }
            else
            {
                // Swipe mode reads only the first touch when one finger is down and only the
                // second when two are.
                if (Input.touchCount == 1)
                {
                    ProcessTouchInput(0);
                }

                if (Input.touchCount == 2)
                {
                    ProcessTouchInput(1);
                }
            }

            slashBehaviour.DragMouseSlash();
        }

        // Enemy kills are settled before the slash moves this frame, and a kill that hit an enemy
        // guarantees at least one jump.
        if (slashBehaviour.CheckEnemyDeaths())
        {
            ResetOnejumpAfterEnemyKill();
        }

        slashBehaviour.ProcessSlash();

        // While grounded, jumps refill within the canJumpReset window, and slashes refill only
        // when no slash is in progress.
        if (currentPlayerState.grounded)
        {
            if (canJumpReset)
            {
                ResetJumps();
            }
            if (!IsSlashing)
            {
                slashBehaviour.ResetSlash(currentPlayerState.maxSlashes);
            }
        }

        myAnimator.SetFloat("Speed", myRigidBody.velocity.x);
        myAnimator.SetBool("Grounded", currentPlayerState.grounded);
    }

	/// <summary>
	/// Detects a swipe on one touch. A slash fires once the finger has moved more than
	/// dragThreshold pixels from a start point renewed every touchWindow seconds, aimed one unit
	/// from the body along the swipe.
	/// </summary>
	public void ProcessTouchInput(int touchNumber)
	{
        Touch currentTouch = Input.GetTouch(touchNumber);

        if (currentTouch.phase == TouchPhase.Began)
        {
            // A touch on JumpButton jumps; any UI touch then returns here, so it never starts a
            // swipe.
            if (IsTouchOverUIObject(currentTouch.position, "JumpButton") && currentTouch.phase == TouchPhase.Began)
            {
                TryJump();
            }

            if (IsTouchOverUIObject(currentTouch.position))
            {
                return;
            }

            touchComplete = false;
            touchTime = Time.time;
            initTouchPosition = currentTouch.position;
            displaytouchphase.text = "Began";
        }
        else if(currentTouch.phase == TouchPhase.Moved)
        {
            // TouchMoved is required for a slash, so a finger that is held still never slashes.
            TouchMoved = true;
            displaytouchphase.text = "Moved";
        }
		else if (currentTouch.phase == TouchPhase.Ended)        
		{
            TouchMoved = false;
            touchComplete = true;
            displaytouchphase.text = "Ended";
        }

        if (!touchComplete)
        {
            // Example: start (100,200), current (170,200) and threshold 50: the 70-pixel drag
            // fires a slash toward the body position plus (1,0).
            touchResultant = currentTouch.position - initTouchPosition;
            if (touchResultant.magnitude > dragThreshold && TouchMoved)
            {
                successful1.text = (Time.time - touchTime) + " > " + touchWindow + " " + touchResultant.magnitude +
                    "> " + dragThreshold + "i" + initTouchPosition;
                // The screen-space direction is normalized and used directly as a world offset, so
                // only its direction matters.
                var slashTarget = myRigidBody.position + touchResultant.normalized;
                slashBehaviour.TrySlash(slashTarget, ref currentPlayerState);
                // Marks the swipe as used so that later frames of the same touch do not slash
                // again.
                touchComplete = true;
            }
        }
        else if (touchComplete)
        {
            touchResultant = currentTouch.position - initTouchPosition;
            failed1.text = (Time.time - touchTime) + " | " + touchWindow + " " + touchResultant.magnitude + " | " + dragThreshold;
        }

        // Example: with touchWindow 0.05, if 0.05 seconds pass without reaching the threshold, the
        // start point and time move to the current finger position, so only fast drags qualify.
        if(Time.time - touchTime > touchWindow && !touchComplete)
        {
            touchTime = Time.time;
            initTouchPosition = currentTouch.position;
        }
        displayreset.text = "i " + initTouchPosition.x; 
	}

    public void EndJump()
    {
        isJumping = false;
    }

    /// <summary>
    /// Sets vertical velocity to jumpForce instead of adding to it, so a jump while falling starts
    /// with the same upward speed. The toggle is hidden once jumps reach 0, even when the jump was
    /// refused.
    /// </summary>
    public void TryJump()
    {
        if(currentPlayerState.availableJumps > 0 && currentPlayerState.controlEnabled)
        {
            myAnimator.SetTrigger("Jump");
            myRigidBody.velocity = new Vector2(myRigidBody.velocity.x, currentPlayerState.jumpForce);
            isJumping = true;
            currentPlayerState.availableJumps--;
            jumpSound.Play();
        }
        if (currentPlayerState.availableJumps == 0)
        {
            jumptoggle.SetActive(false);
        }
    }

    public void ResetJumps()
    {
        // Killing a pending unlock means only the latest 0.3-second wait re-enables resets.
        if(postJumpStateSequence != null)
        {
            postJumpStateSequence.Kill();
        }

        currentPlayerState.availableJumps = currentPlayerState.maxJumps;
        canJumpReset = false;
        postJumpStateSequence = DOTween.Sequence().AppendInterval(0.3f).AppendCallback(
            () => { canJumpReset = true; });
    }

    /// <summary>
    /// Sets exactly one jump, which also lowers 2 to 1.
    /// </summary>
    public void ResetOneJumpAfterEnemyKill()
    {
        currentPlayerState.availableJumps = 1;   //Give one more jump
    }

    /// <summary>
    /// Keeps any remaining jumps and raises 0 to 1: 2 stays 2, 0 becomes 1.
    /// </summary>
    public void ResetOnejumpAfterEnemyKill()
    {
        currentPlayerState.availableJumps = currentPlayerState.availableJumps > 0 ? 
            currentPlayerState.availableJumps : 1;
    }

    /// <summary>
    /// Respawn preperation
    /// when this function is called, some deaths have already happened. You need to restore.
    /// either here or on the respawn function
    /// </summary>
    public void OnPlayerDead()
    {
    }

    /// <summary>
    /// Undoes KillPlayer and DoPreDeath by restoring the component, the collider and the starting
    /// velocity.
    /// </summary>
    public void OnPlayerRevive()
    {
        if (deathImplementation)
        {
            // The trails are cleared before the teleport so they do not draw a streak from the
            // death point to the respawn location.
            tut_TrialRed.GetComponent<TrailRenderer>().Clear();
            tut_TrailWhite.GetComponent<TrailRenderer>().Clear();
            transform.position = deathImplementation.RespawnLocation;
        }

		myAnimator.ResetTrigger("Die");
        enabled = true;
		myRigidBody.velocity = initialVelocity;
		myCollider.enabled = true;



    }

    public void DoPreDeath()
    {
        Cam.GetComponent<CamShake>().ShakeCamera(.2f, .1f);
        deathSound.Play();
        slashBehaviour.resetState();
        currentPlayerState.isSlashing = false;
        // The working state is reset to the base state before the collider is disabled.
        currentPlayerState = basePlayerState;
        myCollider.enabled = false;

        // Time slows to a tenth for deathSlowdownDuration, and the original values are captured so
        // the callback restores them exactly.
        float initialFixedDeltaTime = Time.fixedDeltaTime;
        float initialTimeScale = Time.timeScale;
        Time.fixedDeltaTime *= 10f;
        Time.timeScale *= .1f;
        // SetUpdate(true) runs the tween on unscaled time, so the restore comes after
        // deathSlowdownDuration real seconds: 0.25 rather than 2.5 at the slowed rate.
        DOTween.Sequence().AppendInterval(deathSlowdownDuration).AppendCallback( 
            () => { Time.fixedDeltaTime = initialFixedDeltaTime; Time.timeScale = initialTimeScale; }).SetUpdate(true);
    }

    internal void DoPreDeathCheck(GameObject gameObject)
    {
        if (deathImplementation)
        {
            deathImplementation.CheckBeforeDeath(gameObject);
        }
    }

    public void KillPlayer()
    {
        // enabled doubles as an alive flag: a dead controller ignores further kills until
        // OnPlayerRevive re-enables it, and while disabled its Update does not run.
        if (!enabled)
        {
            return;
        }
        DoPreDeath();
        myAnimator.SetTrigger("Die");
        // Scoring stops only for implementations that end play, and only if a GameManager is
        // assigned.
        if (deathImplementation.EndsPlay && theGameManager)
        {
            theGameManager.DisableGameScoring();
        }

        enabled = false;
    }

    private void stopPlayer()
    {
        currentPlayerState.speed = 0;
        currentPlayerState.distanceTravelledPerSpeedup = 0;
    }

    /// <summary>
    /// True when the UI event system raycast at this screen point hits anything.
    /// </summary>
    private bool IsTouchOverUIObject(Vector2 touchPose)
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = touchPose;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, results);
        return results.Count > 0;
    }

    internal void DoDeath()
    {
        // Runs the active death implementation, then asks every A_SceneDeathActions in the scene
        // to reset.
        deathImplementation.DoDeath();
        foreach (var sceneSpecificAction in FindObjectsOfType<A_SceneDeathActions>())
        {
            sceneSpecificAction.DoReset();
        }
    }

    private bool IsTouchOverUIObject(Vector2 touchPose, string  name)
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = touchPose;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, results);
        // Only the first raycast result counts, so JumpButton matches only when no other UI object
        // comes ahead of it in the results.
        if (results.Any()) 
        {
            return results[0].gameObject.name == name;
        }
        return false;
    }
}
