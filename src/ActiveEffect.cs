/*
 * Empty abstract base for runtime effects that ActiveEffectSO assets produce.
 */
using UnityEngine;

public abstract class ActiveEffect
{
}
