/*
 * A per-object speed multiplier; the tests expect 2 to double the walk.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public float SpeedMultiplier = 1f;
}
