/*
 * Effect asset whose subclasses build an ActiveEffect on request.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BaseEffectSO", menuName = "Effects/ActiveEffectSO")]
public abstract class ActiveEffectSO : BaseEffectSO
{
    public abstract ActiveEffect GetActiveEffect();
}
