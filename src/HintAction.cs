using System.Collections.Generic;

/// <summary>
/// A quest hint handler of an IQuestHintPool, run by name with the quest's hint parameters.
/// </summary>
public delegate void HintAction(Dictionary<string, string> parameters);
