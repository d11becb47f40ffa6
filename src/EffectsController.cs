/*
 * Effects set in the inspector are found by string id, and each one emits emitCount particles
 * after moving its particle system to a given transform.
 */
using System.Linq;
using UnityEngine;
using WelveDor.Utilities;

/// <summary>Particle effects looked up by id.</summary>
public class EffectsController : Singleton<EffectsController>
{
    [System.Serializable]
    public class Effect
    {
        public string id;
        public ParticleSystem particles;
        public int emitCount = 10;

        public void EmitFromTransform(Transform from)
        {
            particles.transform.position = from.position;
            particles.Emit(emitCount);
        }
    }

    public Effect[] effects;

    public Effect GetEffectByID(string id)
    {
        // An id with no match gives null.
        return effects.FirstOrDefault(effect => effect.id == id);
    }
}
