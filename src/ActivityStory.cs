// ActivityStory: one social activity story (sharing_settings.activity_story.<reason>): its id is the reason key, its action and object types come from the section.
public class ActivityStory : BaseDefinition
{
    public ActivityStory(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Story = hash;
    }

    public AJSValue Story { get; private set; }
    public string Id { get { return TypeId; } }
    public string ActionType { get { return Story.GetProperty("action_type").AsString; } }
    public string ObjectType { get { return Story.GetProperty("object_type").AsString; } }
}
