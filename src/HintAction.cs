// The game's named quest-hint action: run by QuestHintPool.Execute with the hint's parameters.
using System.Collections.Generic;

public delegate void HintAction(Dictionary<string, string> _params);
