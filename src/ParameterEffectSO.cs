/*
 * An asset whose GetPassiveEffect builds a new ParameterEffect from its buff list on every call.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ParameterEffectSO", menuName = "Effects/ParameterEffectSO")]
public class ParameterEffectSO : PassiveEffectSO
{
    public ParameterBuff[] buffs;

    public override PassiveEffect GetPassiveEffect()
    {
        return new ParameterEffect(buffs);
    }
}
