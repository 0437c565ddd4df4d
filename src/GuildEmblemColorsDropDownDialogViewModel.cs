/*
 * Exposes the guild emblem colour list from the data center definitions, read again on every
 * access and not stored.
 */
using System.Collections.Generic;

public class GuildEmblemColorsDropDownDialogViewModel : DropDownDialogViewModel
{
    public GuildEmblemColorsDropDownDialogViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
    }

    public List<string> ColorsStrings
    {
        get { return Use<IDataCenter>().Definitions.GuildEmblemTextures.Colors; }
    }

}
