/*
 * Shows a guild emblem as three layered sprites, background, shield and symbol, each with its own
 * tint. Each bound property reads from the view model and, when set, writes to one of three
 * UGUISpriteSetter components: names go to Spritename, and colours go to the UIWidget on the same
 * GameObject.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;

[PlatformSpecificView(RunPlatform.All, typeof(GuildEmblemSpriteMediator), "GuildEmblemSprite")]
public class GuildEmblemSpriteMediator : View<GuildEmblemSpriteViewModel>
{
    #region overrides

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }
    #endregion
    #region Binding

    protected override void PrepareBindings()
    {
        // Each pair binds one part's sprite name and colour, so the setters below receive the view
        // model's values.
        this.Bind(() => BackgroundSpriteName, vm => vm.BackgroundSpriteName);
        this.Bind(() => BackgroundColor, vm => vm.BackgroundColor);

        this.Bind(() => ShieldSpriteName, vm => vm.ShieldSpriteName);
        this.Bind(() => ShieldColor, vm => vm.ShieldColor);
        this.Bind(() => SymbolSpriteName, vm => vm.SymbolSpriteName);
        this.Bind(() => SymbolColor, vm => vm.SymbolColor);
    }

    public UnityEngine.Color BackgroundColor
    {
        get
        {
            return ViewModel.BackgroundColor;
        }
        set
        {
            // The UIWidget is looked up on every set, so the setter's GameObject must carry one.
            _backgroundSpriteSetter.GetComponent<UIWidget>().color = value;
        }
    }

    public UnityEngine.Color ShieldColor
    {
        get
        {
            return ViewModel.ShieldColor;
        }
        set
        {
            _shieldSpriteSetter.GetComponent<UIWidget>().color = value;
        }
    }

    public UnityEngine.Color SymbolColor
    {
        get
        {
            return ViewModel.SymbolColor;
        }
        set
        {
            _symbolSpriteSetter.GetComponent<UIWidget>().color = value;
        }
    }

    public string BackgroundSpriteName
    {
        get
        {
            return ViewModel.BackgroundSpriteName;
        }
        set
        {
            // A null name, which the view model returns when it has no emblem, keeps the sprite
            // already shown, while the colours fall back to white.
            if (value != null)
            {
                _backgroundSpriteSetter.Spritename = value;
            }
        }
    }

    public string ShieldSpriteName
    {
        get
        {
            return ViewModel.ShieldSpriteName;
        }
        set
        {
            if (value != null)
            {
                _shieldSpriteSetter.Spritename = value;
            }
        }
    }

    public string SymbolSpriteName
    {
        get
        {
            return ViewModel.SymbolSpriteName;
        }
        set
        {
            if (value != null)
            {
                _symbolSpriteSetter.Spritename = value;
            }
        }
    }

    /// <summary>
    /// Assigned in the Unity inspector, one per emblem layer.
    /// </summary>
    [UnityEngine.SerializeField]
    private UGUISpriteSetter _backgroundSpriteSetter;

    [UnityEngine.SerializeField]
    private UGUISpriteSetter _shieldSpriteSetter;

    [UnityEngine.SerializeField]
    private UGUISpriteSetter _symbolSpriteSetter;

    #endregion
}
