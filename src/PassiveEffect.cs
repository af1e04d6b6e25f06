/*
 * Empty abstract base for runtime effects such as ParameterEffect.
 */
using UnityEngine;

public abstract class PassiveEffect
{
}
