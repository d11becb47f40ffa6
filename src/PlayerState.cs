/*
 * A serializable struct of player flags and movement, jump, slash and speed-up values; as a value
 * type, each assignment copies all of them.
 */
using UnityEngine;

[System.Serializable]
public struct PlayerState
{
    public bool isSlashing;
    public bool dead;
    public bool grounded;
    public bool controlEnabled;

    public float speedMultiplier;
    public float survialTime;

    public float jumpForce;
    public int availableJumps;
    public int maxJumps;
    public float maxJumpTime;

    public int availableSlashes;
    public int maxSlashes;

    public float slashDistance;

    public float speed;
    public float distanceTravelledPerSpeedup;
    public float speedUpCheckpoint;
    public float maxSpeed;
    
}
