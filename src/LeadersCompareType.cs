/// <summary>
/// Chooses whether leaders are compared by token count or by experience.
/// </summary>
public enum LeadersCompareType { TOKEN_COUNT, EXPERIENCE }
