// The game's JSON name of an enum member, e.g. RewardType.EXPERIENCE is written "xp".
using System;

[AttributeUsage(AttributeTargets.Field)]
public class JsonValueAttribute : Attribute
{
	public JsonValueAttribute(string value)
	{
		Value = value;
	}

	public string Value { get; private set; }
}
