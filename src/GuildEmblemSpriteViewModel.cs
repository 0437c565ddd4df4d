/*
 * Exposes a guild emblem as six flat values, a sprite name and a colour per part, for the sprite
 * view. Setting Emblem subscribes to each part's icon and colour so later edits raise change
 * notices for the matching flat value. It then raises all six at once.
 */
using Guilds.Models;
using UnityEngine;
public class GuildEmblemSpriteViewModel : ViewModelBase
{
    #region public

    public Color BackgroundColor
    {
        // With no emblem the colours read white and the sprite names null.
        get { return Emblem == null ? Color.white : Emblem.Background.Color; }
    }

    /// <summary>
    /// Writing this field directly skips EmblemChanged, so no bindings are made and no change
    /// notices go out; the Emblem property does both.
    /// </summary>
    public Emblem _emblem;

    public Color ShieldColor
    {
        get { return Emblem == null ? Color.white : Emblem.Shield.Color; }
    }

    public Color SymbolColor
    {
        get { return Emblem == null ? Color.white : Emblem.Symbol.Color; }
    }

    public string BackgroundSpriteName
    {
        get { return Emblem == null ? null : Emblem.Background.Icon; }
    }

    public string ShieldSpriteName
    {
        get { return Emblem == null ? null : Emblem.Shield.Icon; }
    }

    public string SymbolSpriteName
    {
        get { return Emblem == null ? null : Emblem.Symbol.Icon; }
    }

    public Emblem Emblem
    {
        get
        {
            return _emblem;
        }
        set
        {
            _emblem = value;
            EmblemChanged(value);
        }
    }
    #endregion
    #region Logic

    private void EmblemChanged(Emblem emblem)
    {
        // Null sets no bindings and raises nothing, so views keep their last values until a
        // non-null emblem arrives.
        if (emblem == null)
        {
            return;
        }

        Binder.BindProperty(emblem.Background, a => a.Icon, (old, @new) =>
        {
            PropertyChanged(() => BackgroundSpriteName);
        });
        Binder.BindProperty(emblem.Shield, a => a.Icon, (old, @new) =>
        {
            PropertyChanged(() => ShieldSpriteName);
        });
        Binder.BindProperty(emblem.Symbol, a => a.Icon, (old, @new) =>
        {
            PropertyChanged(() => SymbolSpriteName);
        });

        Binder.BindProperty(emblem.Background, a => a.Color, (old, @new) =>
        {
            PropertyChanged(() => BackgroundColor);
        });
        Binder.BindProperty(emblem.Shield, a => a.Color, (old, @new) =>
        {
            PropertyChanged(() => ShieldColor);
        });
        Binder.BindProperty(emblem.Symbol, a => a.Color, (old, @new) =>
        {
            PropertyChanged(() => SymbolColor);
        });

        // Raised once for the new emblem so bound views refresh even though none of its parts has
        // changed yet.
        PropertyChanged(() => BackgroundSpriteName);
        PropertyChanged(() => ShieldSpriteName);
        PropertyChanged(() => SymbolSpriteName);
        PropertyChanged(() => BackgroundColor);
        PropertyChanged(() => ShieldColor);
        PropertyChanged(() => SymbolColor);
    }
    #endregion
    #region Constructor

    public GuildEmblemSpriteViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
    }
    #endregion
}
