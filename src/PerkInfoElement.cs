/*
 * Shows one perk. Init stores the view info, loads the icon and fills the child entries and texts,
 * and the other members read that stored info, so Init must come first. Star and token counts are
 * cloned from a template into the layout, the perk count placed first and the token count last.
 * The text goes one of two ways: to a localized label that takes the value directly, or it is
 * split out of the localized description into an amount part, held inside markup, and a name part
 * that follows it. Select raises OnSelect, while ShowInfo and SetTextHint present the Info text as
 * a dialog or a hover hint.
 */
using Assets.Scripts.Gui.Dialog.MesageBox;
using System;
using UnityEngine;

public class PerkInfoElement : MonoBehaviour
{
    /// <summary>
    /// Starts with an empty handler, so Select can raise it without a null check.
    /// </summary>
    public event Action<PerkInfoElement> OnSelect = a => {};
    
    [SerializeField]
    private TextureLoaderMediator mIconLoader;
    [SerializeField]
    private ComplexLocalizedLabel mDescription;
    [SerializeField]
    private UILabel mAmountText;
    [SerializeField]
    private UILabel mNameText;
    [SerializeField]
    private ToggleSwitcher mStars;
    [SerializeField]
    private GameObject itemElement;
    [SerializeField]
    private Layout itemsContainer;

    private PerkViewInfo _perkViewInfo;
    
    public void Init(PerkViewInfo perkViewInfo, bool showBigIcon = false)
    {
        _perkViewInfo = perkViewInfo;
        // The icon id is IconId plus a size suffix, "_0" for the big icon and "_mini_0" for the
        // small one.
        string iconId = showBigIcon?"_0":"_mini_0";
        mIconLoader.LoadTexture(_perkViewInfo.IconId+iconId);
        InitElements();
    }

    private void InitElements()
    {
        if (itemsContainer != null)
        {
            if (_perkViewInfo.PerkCount > 0)
            {
                // Each entry is a copy of the itemElement template. SetActive(true) makes the copy
                // visible whatever state the template itself is in.
                var perk = NGUITools.AddChild(itemsContainer.gameObject, itemElement).GetComponent<PerkItemElement>();
                perk.gameObject.SetActive(true);
                perk.Init(_perkViewInfo.PerkCount);
                // AddFirst and AddLast keep the perk count ahead of the token count, whichever of
                // the two exists.
                itemsContainer.AddFirst(perk.gameObject.transform);
            }
            if (_perkViewInfo.TokenCount > 0)
            {
                var token = NGUITools.AddChild(itemsContainer.gameObject, itemElement).GetComponent<PerkItemElement>();
                token.gameObject.SetActive(true);
                token.Init(_perkViewInfo.TokenCount, true);
                itemsContainer.AddLast(token.gameObject.transform);
            }
        }
        if (mDescription)
        {
            mDescription.Init(_perkViewInfo.Description, _perkViewInfo.Value);
            // Calls the label's Update method straight away through a message, so the new key and
            // value are applied now.
            mDescription.SendMessage("Update");
        }
        else 
        {
            // desc[0] is the amount key, formatted with Value; desc[1] is the plain name.
            string[] desc = SplitPerkDescription(_perkViewInfo.Description);
            mAmountText.text = Locale.Instance.GetString(desc[0],_perkViewInfo.Value);
            mNameText.text = desc[1];
        }
    }
    
    private string[] SplitPerkDescription(string styledTextKey)
    {
        string text = Locale.Instance.GetString(styledTextKey);
        // For example, "<b>+{0}</b> Damage" gives openMarkup 0 and closeMarkup 11, so name is
        // "Damage" and amount starts as "<b>+{0}</b>".
        int openMarkup = text.IndexOf('<');
        int closeMarkup = text.LastIndexOf('>') + 1;

        // Throws when the last '>' comes before the first '<', or when there is no '<' and the
        // text is empty or ends in '>'. Text with no markup at all passes, giving the whole text
        // as the name and an empty amount.
        if ((closeMarkup <= openMarkup) || ((openMarkup < 0) && (closeMarkup >= text.Length)))
            throw new Exception("Can't parse perk description: " + styledTextKey);
 
        string name = text.Substring(closeMarkup, text.Length - closeMarkup).Trim();

        string amount = openMarkup != -1 ? text.Substring(openMarkup, closeMarkup - openMarkup) : string.Empty;

        int valueStart = amount.IndexOf('>') + 1;
        int valueEnd = amount.LastIndexOf('<');

        // Strips the inner tags only when a '>' comes before a '<' inside the span. In the
        // example, valueStart 3 and valueEnd 7 leave "+{0}".
        if ((valueStart < valueEnd) && (valueStart > 0))
            amount = amount.Substring(valueStart, valueEnd - valueStart);

        if (name == null || amount == null)
            throw new NullReferenceException("Can't get perk amount or name: " + styledTextKey);

        return new string[] { amount, name };
    }

    public string PerkType
    {
        get { return _perkViewInfo.PerkType; }
    }

    public void Select()
    {
        OnSelect(this);
    }

    public void ShowInfo()
    {
        string title = Locale.Instance.GetString("default_desc");
        string message =  Locale.Instance.GetString( _perkViewInfo.Info);
        // Opens an OK-only dialog with the localized default title and the perk's Info text.
        GuiManager.I.ShowDialog<DialogYesNoMediator>().InitOK(title, message, "close", false);
    }

    public void SetTextHint()
    {
        var hintRegistrar = mIconLoader.gameObject.AddComponent<TextHintRegistrar>();
        hintRegistrar.Text = Locale.Instance.GetString(_perkViewInfo.Info);
    }
}
