<<<<<<< HEAD
using System.Collections.Generic;

/// <summary>
/// A quest hint handler of an IQuestHintPool, run by name with the quest's hint parameters.
/// </summary>
public delegate void HintAction(Dictionary<string, string> parameters);
=======
// The game's named quest-hint action: run by QuestHintPool.Execute with the hint's parameters.
using System.Collections.Generic;

public delegate void HintAction(Dictionary<string, string> _params);
>>>>>>> social
