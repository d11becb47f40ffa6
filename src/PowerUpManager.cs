using System.Collections.Generic;
using DG.Tweening;
using WelveDor.Utilities;

/// <summary>
/// Runs the buffs: one of each type at a time, and the super slash.
/// </summary>
public class PowerUpManager : Singleton<PowerUpManager>
{
    public A_ObjectPool PowerupPool;
    public bool superIsActive;

    public MagnetField MagnetField { get; set; }

    readonly Dictionary<Buff.BUFF_TYPE, Sequence> runningBuffs = new Dictionary<Buff.BUFF_TYPE, Sequence>();

    /// <summary>A running buff of the same type is completed first.</summary>
    public void ApplyBuff(Buff buff)
    {
        if (runningBuffs.TryGetValue(buff.BuffType, out Sequence running))
        {
            running.Complete();
        }
        runningBuffs[buff.BuffType] = buff.Activate(1);
    }

    /// <summary>Ends every running buff, as a new run starts.</summary>
    public void EndAllBuffs()
    {
        foreach (Sequence running in runningBuffs.Values)
        {
            running.Complete();
        }
        runningBuffs.Clear();
    }

    public void ActivateSuperSlash()
    {
        superIsActive = true;
        ApplyBuff(GetComponent<SuperSlashBuff>());
    }

    public void terminateSuperSlash()
    {
        superIsActive = false;
    }
}
