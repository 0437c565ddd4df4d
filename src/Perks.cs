
/// <summary>
/// Defines the perk keys as string constants, so callers can name each perk without a raw literal.
/// EvolutionLevelDefinition, below, reads two integers from an AJSValue hash when it is built and
/// keeps them read-only after that.
/// </summary>
public class Perks
{
	public const string ESSENCE_BONUS = "essence_bonus";
	public const string RARE_ESSENCE = "rare_essence";
	public const string DOUBLE_ESSENCE_CHANCE = "double_essence_chance";
	public const string MAX_CASH_BONUS = "max_cash_bonus";
	public const string EVOLUTION_COST = "evolution_cost";
	public const string EVOLUTION_SPEED = "evolution_speed";
	public const string IGNORE_AMPLIFIER_DEBUFF = "ignore_amplifier_debuff";
	public const string LEVEL_UP = "level_up";
	public const string RATE_BONUS = "rate_bonus";
	public const string OTHER_RATE_BONUS = "other_rate_bonus";
	public const string FEED_COST = "feed_cost";
	public const string BREED_TIME = "breed_time";
	public const string OBSTACLE_SPEED = "obstacle_speed";
	public const string RARE_SELECTION = "rare_selection";
}

public class EvolutionLevelDefinition
{
	public int MaxDragonLevel { get; private set; }
	public int RequiredLevel {get; private set;}
	
	/// <summary>
	/// Reads the "max_level" and "required_level" keys through AsInt.
	/// </summary>
	public EvolutionLevelDefinition(AJSValue hash)
	{
		MaxDragonLevel = hash["max_level"].AsInt;
		RequiredLevel = hash["required_level"].AsInt;
	}
	
	public override string ToString()
	{
		// The default object name comes first, e.g. "EvolutionLevelDefinition: maxLevel=30;
		// requiredLevel=12".
		return base.ToString() + ": maxLevel=" + MaxDragonLevel + "; requiredLevel=" + RequiredLevel;
	}
}
