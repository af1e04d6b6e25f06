/*
 * Checks that a ParameterEffect built from the asset sums its buffs per parameter type. The two
 * Strength buffs, 3 and -1, give 2, Agility gives 4, and Endurance, which has no buff, gives 0.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    [Fact]
    public void ParameterEffectSOStacksBuffsPerType()
    {
        var asset = new ParameterEffectSO
        {
            buffs =
            [
                new() { parameterType = ParameterType.Strength, value = 3 },
                new() { parameterType = ParameterType.Agility, value = 4 },
                new() { parameterType = ParameterType.Strength, value = -1 },
            ]
        };
        var effect = (ParameterEffect)asset.GetPassiveEffect();
        Assert.Equal(2, effect.GetParameterValue(ParameterType.Strength));
        Assert.Equal(4, effect.GetParameterValue(ParameterType.Agility));
        Assert.Equal(0, effect.GetParameterValue(ParameterType.Endurance));
    }
}
