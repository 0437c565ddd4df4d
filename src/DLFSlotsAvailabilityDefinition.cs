// DLFSlotsAvailabilityDefinition: the skill slot requirements (dlf.slots_number_requirement). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class DLFSlotsAvailabilityDefinition : BaseDefinition
{
    public DLFSlotsAvailabilityDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Requirements = hash;
    }

    public AJSValue Requirements { get; private set; }
}
