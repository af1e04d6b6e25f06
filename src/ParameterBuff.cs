/*
 * Pairs one parameter with an integer amount, serialized for the inspector.
 */
using System;

[Serializable]
public class ParameterBuff
{
    public ParameterType parameterType;
    public int value;
}
