/*
 * Abstract base for scene behaviours that each supply their own DoReset step.
 */
using UnityEngine;

public abstract class A_SceneDeathActions : MonoBehaviour
{
   
    public abstract void DoReset();

}
