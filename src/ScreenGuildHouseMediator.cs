// Guild house screen: opened from the guild house on the map, with the
// buttons to the guilds dialog, the help request dialog (in a guild) and the guild chat.
using DorraLin.DragonLands.Guild.HelpRequest;
using Garsatia.Gui;
using GuildChat.uGUI;
using UnityEngine;

[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenGuildHouseMediator), "ScreenGuildHouse")]
public class ScreenGuildHouseMediator : ScreenMapObjectMediator
{
    [SerializeField]
    private LabeledButton mGuildsButton;
    [SerializeField]
    private LabeledButton mHelpRequestButton;
    [SerializeField]
    private LabeledButton mChatButton;

    public override void Init(IMapObjectView mapObjectView)
    {
        base.Init(mapObjectView);

        InitButton(mGuildsButton, "guild_house_screen_guilds_button", OnGuildsClick);
        InitButton(mHelpRequestButton, "guild_house_screen_help_button", OnHelpRequestClick);
        InitButton(mChatButton, "guild_house_screen_chat_button", OnChatClick);

        UpdateElements();
    }

    protected override void UpdateElements()
    {
        CheckUpgradeButton();
        CheckSpeedUpButton();
        // Help is asked of one's own guild only.
        mHelpRequestButton.gameObject.SetActive(DataCenter.Guild.CurrentGuild != null);
        Redraw();
    }

    private void OnGuildsClick()
    {
        GuiManager.I.ShowDialog<DialogGuildsMediator>();
    }

    private void OnHelpRequestClick()
    {
        GuiManager.I.ShowDialog<HelpRequestMediator>();
    }

    private void OnChatClick()
    {
        GuiManager.I.ShowScreen<ScreenGuildChatUguiView>();
    }
}
