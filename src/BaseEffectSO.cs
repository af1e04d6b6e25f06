/*
 * Abstract asset holding the label and description shared by effect assets.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BaseEffectSO", menuName = "Effects/BaseEffectSO")]
public abstract class BaseEffectSO : ScriptableObject
{
    public string label;
    public string description;
}
