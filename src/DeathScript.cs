using UnityEngine;

/// <summary>The death of an enemy; Consigned marks one that has already been killed.</summary>
public abstract class DeathScript : MonoBehaviour
{
    public bool Consigned { get; set; }

    public abstract void DoDeath(GameObject killer, Vector2 direction);
}
