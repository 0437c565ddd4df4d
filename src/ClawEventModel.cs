// ClawEventModel: the golden claw the player holds (the shared logic's events.Claw): picked at PickDate, lasting the claw settings' ClawDuration, IsUsed once spent.
public class ClawEventModel : HiddenEventModel
{
	/// <summary>state is the events.Claw record: LifeTime (CreationTime, Duration) and ClawUsed.</summary>
	public ClawEventModel(HiddenEventDefinition definition, ClawDefinition claw, AJSValue state)
		: this(definition, claw, state["LifeTime"]["CreationTime"].AsNumber, !state["ClawUsed"].IsNull && state["ClawUsed"].AsBool)
	{
	}

	/// <summary>The same from the parsed record's CreationTime and ClawUsed.</summary>
	public ClawEventModel(HiddenEventDefinition definition, ClawDefinition claw, double pickDate, bool used)
		: base(definition, pickDate, claw.ClawDuration)
	{
		Definition = claw;
		PickDate = StartDate;
		IsUsed = used;
	}

	/// <summary>The claw settings; the hidden event's definition stays in HiddenEventModel.Definition.</summary>
	public new ClawDefinition Definition { get; private set; }

	public double PickDate { get; private set; }

	public bool IsUsed { get; private set; }
}
