// Stand-in for the game's ActivityStory: one social activity story (sharing_settings.activity_story.<reason>). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class ActivityStory : BaseDefinition
{
    public ActivityStory(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Story = hash;
    }

    public AJSValue Story { get; private set; }
}
