/*
 * Performs the player's slash dash. TrySlash picks a direction from the aim point, caps the
 * destination at the camera top and at any ground hit, scales the duration to the shortened
 * length, and sets the slashing, damaging and immortal flags. Each frame PlayerController calls
 * CheckEnemyDeaths and then ProcessSlash, which moves the body along the path until it ends and
 * calls CancelSlash; a tween then clears damage and immortality after a delay. Slash counts are
 * mirrored with PlayerState through ApplyPlayerState and UpdatePlayerState, and the slash toggle
 * shows whether a slash is available.
 */
using DG.Tweening;
using WelveDor.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

public class SlashBehaviour : MonoBehaviour
{
    [SerializeField]
    private Vector2 slashRaycastOffset;
    [SerializeField]
    private float postSlashImmortality;
    public int maxSlashes = 1;
    public int availableSlashes = 1;
    /// <summary>
    /// Duration of a full-length slash; slashes that ground cuts short get a proportionally shorter
    /// duration.
    /// </summary>
    float BaseSlashDuration = 0.25f;
    public float slashDistance = 6.5f;
    public float vSlashAngleTolerance;
    public float hSlashAngleTolerance;
    /// <summary>
    /// Kept between slashes: TrySlash leaves it unchanged when an aim falls outside both angle
    /// tolerances, and killed enemies receive it.
    /// </summary>
    Vector2 slashDirection = new Vector2(0, 1);
    public Vector2 lastSlashPos { get; private set; }

    /// <summary>
    /// Looks up a LineMaker in the scene the first time one is needed and caches it.
    /// </summary>
    public LineMaker LineDrawer
    {
        get
        {
            if (lineMaker == null)
            {
                lineMaker = FindObjectOfType<LineMaker>();
            }
            return lineMaker;
        }
		set
		{
			lineMaker = value;
		}
    }

    private PlayerController playerController;
    private float slashTimer;
    private float CurrentSlashDuration;
    private Vector2 initSlashPos;
    private LineMaker lineMaker;
    public LayerMask GroundLayer;
    [SerializeField]
    public Animator myAnimator;
    public ParticleSystem slashParticleSystem;
    SlashCollisionCheck slashCC;
    Rigidbody2D myRigidBody;
    public GameObject slashtoggle;
    Vector2 SlashDestination;

    //sounds
    public AudioSource slashSound;
    public AudioSource Extra5LayeredSlash;
    public AudioSource killSound;
    public AudioClip killSoundOneShot;
    public UnityEngine.UI.Text DebugText;

    Sequence postSlashStateSequence;
    internal bool slashIconColorOverriden;
    private bool isDamaging;
    private float camMaxY;
    private bool immortal;
    private bool isSlashing;

    public bool IsDamaging
    {
        get
        {
            return isDamaging;
        }
    }

    public bool IsSlashing
    {
        get
        {
            return isSlashing;
        }
    }

    // Use this for initialization
    private void Start()
    {
        playerController = GetComponent<PlayerController>();
        slashCC = GetComponentInChildren<SlashCollisionCheck>();
        myRigidBody = GetComponent<Rigidbody2D>();
        var mainCam = Camera.main;
        // Top edge of the orthographic view, computed once at Start; slash destinations are
        // clamped to it.
        camMaxY = mainCam.transform.position.y + mainCam.orthographicSize;
    }

    bool HandlingTouch;
    float touchTime;

    public float touchBufferTime;
    public bool IsImmortal
    {
        get
        {
            return immortal;
        }
    }

    /// <summary>
    /// Apply and update the four items in playerstate that are related to slash
    /// </summary>
    public void ApplyPlayerState(PlayerState state)
    {
        availableSlashes = state.availableSlashes;
        maxSlashes = state.maxSlashes;
        slashDistance = state.slashDistance;
        isSlashing = state.isSlashing;
    }

    public void UpdatePlayerState(ref PlayerState state)
    {
        state.availableSlashes = availableSlashes;
        state.maxSlashes = maxSlashes;
        state.slashDistance = slashDistance;
        state.isSlashing = IsSlashing;
    }

    /// <summary>
    /// Example: start (0,0), point (3,4) and slashDistance 6.5 give (3.9, 5.2). A target behind the
    /// start returns Vector2.zero, which PreviewSlash treats as no slash.
    /// </summary>
    public Vector2 CalculateSlashPos(Vector2 slashStart, Vector2 slashPoint)
    {
        Vector2 from = slashStart;
        Vector2 to = slashPoint - from;

        if (to.x < 0)
        {
            return Vector2.zero;
        }

        Vector2 slashDir = to.normalized;

        Vector2 destination = from + slashDir * slashDistance;
        return destination;
    }

    internal void DragMouseSlash()
    {
    }

    internal void PreviewSlash(Vector3 mouseWorldPos)
    {
        // The preview line is drawn only while no slash is running.
        if (!isSlashing)
        {
            Vector2 slashStartPos = myRigidBody.position;
            Vector2 destination = CalculateSlashPos(slashStartPos, mouseWorldPos);

            if (LineDrawer && destination.sqrMagnitude != 0)
            {
                LineDrawer.DrawLine(slashStartPos, destination, Color.white, -1, -4);
            }
        }
    }


    internal void CancelSlash()
    {
        // Unlocking the orientator turns the player back to its default rotation.
        GetComponent<PlayerOrientator>().OrientationLocked = false;
        isSlashing = false;
        slashParticleSystem.Stop(true);
        // Immortality and damage outlast the movement by postSlashImmortality, with a final kill
        // check at the end; a timer still pending from an earlier cancel is replaced.
        postSlashStateSequence?.Kill();
        postSlashStateSequence =
            DOTween.Sequence().AppendInterval(postSlashImmortality).AppendCallback(
            () =>
            {
                CheckEnemyDeaths();
                immortal = false;
                isDamaging = false;

                slashCC.killsEnabled = false;
            });
        // Undoes the playback speed that TrySlash sets for shortened slashes.
        myAnimator.speed = 1;
    }
    /// <summary>
    /// Assumes the speed is base speed when called
    /// </summary>
    internal void ProcessSlash()
    {

        if (isSlashing)
        {
            // The slash ends when the body passes the destination's x or the timer exceeds the
            // duration, whichever comes first.
            if (myRigidBody.position.x > SlashDestination.x || slashTimer > CurrentSlashDuration)
            {
                CancelSlash();
            }
            else
            {
                slashTimer += Time.deltaTime;

                // Vertical velocity is zeroed so that no vertical speed carries on after the
                // slash.
                myRigidBody.velocity = new Vector2(myRigidBody.velocity.x, 0);
                // Example: a duration of 0.25 and a timer of 0.1 put the body 40% of the way from
                // the start to the destination.
                var destination = Vector2.Lerp(initSlashPos, SlashDestination, slashTimer / CurrentSlashDuration);
                myRigidBody.MovePosition(destination);
                lastSlashPos = myRigidBody.position;

            }
        }
    }

    /// <summary>
    /// Works only while damaging. Each enemy with a DeathScript is killed once, since Consigned
    /// prevents repeats across frames. A hit refills slashes and returns true, which
    /// PlayerController uses to grant a jump.
    /// </summary>
    public bool CheckEnemyDeaths()
    {
        if (IsDamaging)
        {
            var currentEnemies = slashCC.getCurrentEnemies();
            foreach (var currentEnemy in currentEnemies)
            {
                DeathScript enemyToKill = currentEnemy.GetComponent<DeathScript>();
                if (enemyToKill)
                {
                    if (!enemyToKill.Consigned)
                    {
                        killSound.Play();
                        enemyToKill.DoDeath(gameObject, slashDirection);
                        enemyToKill.Consigned = true;
                        killSound.PlayOneShot(killSoundOneShot);
                    }
                }
            }

            if (slashCC.hitEnemy)
            {
                ResetSlash(maxSlashes);
                slashCC.clearEnemies();
                return true;
            }
        }
        return false;
    }



    public void TrySlash(Vector2 slashPoint, ref PlayerState state)
    {
        // With no slashes left no slash starts, but the toggle check and the state write-back
        // below still run.
        if (availableSlashes > 0)
        {
            initSlashPos = myRigidBody.position;
            Vector2 from = initSlashPos;
            Vector2 to = slashPoint - from;

            // A downward aim while grounded becomes a flat rightward slash when it is within
            // hSlashAngleTolerance degrees of horizontal.
            if (to.y < 0 && playerController.currentPlayerState.grounded)
            {
                var angle = Mathf.Acos((Vector2.Dot(Vector2.right, to)) /
                    (Vector2.right.magnitude * to.magnitude));
                if ((angle * Mathf.Rad2Deg) < hSlashAngleTolerance)
                {
                    slashDirection = Vector2.right;
                }
            }
			else if (to.x < 0)
            {
                Vector2 verticalplane;
                // A backward aim becomes a steep forward slash, up or down, when it is within
                // vSlashAngleTolerance degrees of vertical.
                if(to.y > 0)
				{
					verticalplane = Vector2.up;
				}else
				{
					verticalplane = Vector2.down;
				}

				var angle = Mathf.Acos((Vector2.Dot(verticalplane, to)) / (verticalplane.magnitude * to.magnitude));
				if ((angle * Mathf.Rad2Deg) < vSlashAngleTolerance)
                {
					if(to.y > 0)
					{
						// (0.25, 1) has a length of about 1.03, so with slashDistance 6.5 the
						// slash reaches about 6.7.
						slashDirection = new Vector2(.25f, 1f);
					}
                    else
                    {
						slashDirection = new Vector2(.25f, -1f);
					}
                }
            }
            else
            {
                slashDirection = to.normalized;
            }

            SlashDestination = initSlashPos + slashDirection * slashDistance;

            if (SlashDestination.y > camMaxY)
            {
                SlashDestination.y = camMaxY;
            }

            LineDrawer.DrawLine(from, SlashDestination, Color.white, .2f, -4);

            // Ground along the slash path shortens it.
            RaycastHit2D hit = Physics2D.Raycast(from, slashDirection, slashDistance, GroundLayer);

            bool admitHit = true;
            // An upward slash ignores a ground hit within about 0.32 units (squared distance 0.1)
            // of the body, such as a collider the ray starts in.
            if (slashDirection.y > 0)
            {
                if(hit.collider != null)
                {
                    if ((hit.point - myRigidBody.position).sqrMagnitude < 0.1f)
                    {
                        admitHit = false;
                    }
                }
            }

            if (hit.collider != null & admitHit)
            {
                // Example: slashDistance 6.5 and a hit 3.25 away give 0.125 seconds, and the
                // animator plays at speed 2 to fit. Slashing into ground also refills slashes.
                SlashDestination = hit.point;
                CurrentSlashDuration = BaseSlashDuration
                    * (SlashDestination - initSlashPos).magnitude / MathSP.greater(0.01f, slashDistance);
                if(CurrentSlashDuration > 0.01f)
                {
                    myAnimator.speed = BaseSlashDuration / CurrentSlashDuration;
                }

                ResetSlash(maxSlashes);
            }
            else
            {
                CurrentSlashDuration = BaseSlashDuration;
            }

            lastSlashPos = initSlashPos;

            slashCC.killsEnabled = true;
            isDamaging = true;
            isSlashing = true;
            myAnimator.SetTrigger("Slash");
            availableSlashes--;
            immortal = true;
            slashTimer = 0;
            // A post-slash timer still pending from an earlier slash is killed so that it cannot
            // clear immortality and damage during this one.
            if (postSlashStateSequence != null)
            {
                postSlashStateSequence.Kill();
                postSlashStateSequence = null;
            }
            CheckSlashCoolDown();
            slashSound.Play();
            // The layered sound starts 0.2 seconds into its clip.
            Extra5LayeredSlash.time = 0.2f;
            Extra5LayeredSlash.Play();
            // Faces the destination, which locks the orientation until CancelSlash unlocks it.
            GetComponent<PlayerOrientator>().face(new Vector3(SlashDestination.x, SlashDestination.y, transform.position.z) - transform.position);
            slashParticleSystem.Play(true);
        }

        if (availableSlashes == 0)
        {
            slashtoggle.SetActive(false);
        }

        // Writes the slash count, maximum, distance and slashing flag back into the caller's
        // state.
        UpdatePlayerState(ref state);
    }

    internal void resetState()
    {
        // Called by PlayerController on death to end any slash and clear the collision check.
        CancelSlash();
        isSlashing = false;
        slashCC.reset();
    }

    public void CheckSlashCoolDown()
    {
        if (availableSlashes <= 0)
        {
            slashtoggle.SetActive(false);
        }
    }

    public void ResetSlash(int maxSlashes)
    {
        // The parameter shadows the field, so the count refills to the caller's value.
        availableSlashes = maxSlashes;
        slashtoggle.SetActive(true);
    }


}
