/*
 * Exposes a dragon's type name, name, level and icon id for display, with the type and icon read
 * from the model's Definition; assigning Model raises change notifications for all four.
 */
using GameData.Definitions;

public class DragonInfoViewModel : ViewModelBase
{
    private DragonObjectModel _model;
    public DragonInfoViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public DragonObjectModel Model
    {
        get { return _model; }
        set
        {
            _model = value;
            ReInit();
        }
    }

    internal string DragonType
    {
        get { return Def.Name; }
    }

    internal string Name
    {
        get { return Model.Name; }
    }

    internal int Level
    {
        get { return Model.Level; }
    }

    internal string Avatar
    {
        get { return Def.IconNameId; }
    }

    private DragonDefinition Def
    {
        get { return Model.Definition; }
    }    

    /// <summary>
    /// All four properties derive from Model, so each is re-notified whenever Model is assigned.
    /// </summary>
    private void ReInit()
    {
        
        PropertyChanged(() => DragonType);
        PropertyChanged(() => Name);
        PropertyChanged(() => Level);
        PropertyChanged(() => Avatar);

    }


}
