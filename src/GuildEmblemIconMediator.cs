/*
 * Renders a guild emblem as three stacked textures: background, shield and symbol. Each layer is
 * loaded from its icon and tinted with its color. The emblem arrives through the binding to the
 * view model's Emblem. Reading Emblem returns the view model's value, not anything read back from
 * the textures.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(GuildEmblemIconMediator), "DialogGuilds")]
public class GuildEmblemIconMediator : View<GuildEmblemIconViewModel>
{
    [SerializeField]
    private TextureLoaderMediator _backgroundTextureMediator;

    [SerializeField]
    private TextureLoaderMediator _shieldTextureMediator;

    [SerializeField]
    private TextureLoaderMediator _symbolTextureMediator;

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }

    protected override void PrepareBindings()
    {
        this.Bind(() => Emblem, vm => vm.Emblem);
    }

    public Emblem Emblem
    {
        get
        {
            return ViewModel.Emblem;
        }
        set
        {
            // Each layer sets both texture and tint, with the tint applied to the loader's mIcon
            // widget.
            _backgroundTextureMediator.LoadTexture(value.Background.Icon);
            _backgroundTextureMediator.mIcon.color = value.Background.Color;

            _shieldTextureMediator.LoadTexture(value.Shield.Icon);
            _shieldTextureMediator.mIcon.color = value.Shield.Color;

            _symbolTextureMediator.LoadTexture(value.Symbol.Icon);
            _symbolTextureMediator.mIcon.color = value.Symbol.Color;
        }
    }
}
