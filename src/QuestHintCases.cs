/// <summary>
/// Two quest hint variants, case1 and case2, with the values 0 and 1.
/// </summary>
public enum QuestHintCases {
    case1,
    case2
}
