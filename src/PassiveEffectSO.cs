/*
 * Effect asset whose subclasses build a PassiveEffect on request.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BaseEffectSO", menuName = "Effects/BaseEffectSO")]
public abstract class PassiveEffectSO : BaseEffectSO
{
    public abstract PassiveEffect GetPassiveEffect();
}
