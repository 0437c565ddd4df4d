using System.Collections.Generic;

/// <summary>
/// The quest hint to show next (case and parameters) with the hint pool that shows it, and the
/// room switcher hints use to bring the player home.
/// </summary>
public class QuestHintAction : ServiceBase, IQuestHintAction
{
    public QuestHintAction(IQuestHintPool pool)
    {
        Pool = pool;
        Params = new Dictionary<string, object>();
    }

    public bool NeedQuestHint { get; set; }
    public QuestHintCases QuestHintCase { get; set; }
    public IQuestHintPool Pool { get; set; }
    public Dictionary<string, object> Params { get; set; }

    public ISwitchRoomController SwitchRoomController { get; private set; }

    public void SetEnvironment(ISwitchRoomController switchRoomController)
    {
        SwitchRoomController = switchRoomController;
    }
}
