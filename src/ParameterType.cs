/// <summary>
/// The character's parameters that a ParameterBuff can change.
/// </summary>
public enum ParameterType
{
    Strength,
    Agility,
    Endurance
}
