// DialogQuestCompleteMediator: the "you receive" dialog - a finished dragon quest's text, an invite gift's crystals and gold, or the rewards an ad gave; its button closes it.
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogQuestCompleteMediator), "DialogQuestComplete")]
public class DialogQuestCompleteMediator : View<DialogViewModel>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UILabel mText;
    [SerializeField] private UILabel mRewards;
    [SerializeField] private UIButton mOkButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mOkButton.onClick, Close);
    }

    public void InitDragonQuest(DragonQuestObstacleMapObjectModel model)
    {
        var definition = (DragonQuestObstacleDefinition)model.Definition;
        Show(definition.Name, Locale.Get(definition.QuestCompleteDesciption), new string[0]);
    }

    /// <summary>The invite gift: its crystals and gold; args fill the text's placeholders by name.</summary>
    public void InitGiftReciever(int real, int game, Dictionary<string, string> args)
    {
        string text = Locale.Get("invite_gift");
        foreach (var arg in args)
            text = text.Replace("{" + arg.Key + "}", arg.Value);
        var lines = new List<string>();
        if (real > 0)
            lines.Add(Locale.Get("real_balance") + " " + real);
        if (game > 0)
            lines.Add(Locale.Get("game_balance") + " " + game);
        Show(Locale.Get("quest_complete"), text, lines);
    }

    public void InitAdRewardReciever(ReceivedRewardsData rewards)
    {
        Show(Locale.Get("quest_complete"), string.Empty, rewards.GetAllRewards().Select(r => Helper.GetName(r) + " " + r.Ammount));
    }

    private void Show(string title, string text, IEnumerable<string> rewards)
    {
        mTitle.text = title;
        mText.text = text;
        mRewards.text = string.Join("\n", rewards.ToArray());
    }
}
