/*
 * Passive effect that totals its buffs per parameter type once at construction and answers
 * lookups, giving zero for types without a buff.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParameterEffect : PassiveEffect
{
    private Dictionary<ParameterType, int> _buffs = new Dictionary<ParameterType, int>();
    public ParameterEffect(ParameterBuff[] buffs)
    {
        foreach (ParameterBuff buff in buffs)
        {
            // Repeated types add up: two +3 buffs give 6.
            if(!_buffs.ContainsKey(buff.parameterType)) _buffs[buff.parameterType] = 0;
            
            _buffs[buff.parameterType] += buff.value;
        }
    }

    public int GetParameterValue(ParameterType type)
    {
        if (_buffs.ContainsKey(type))
        {
            return _buffs[type];
        }

        return 0;
    }
}
