/// <summary>
/// The kinds of ability; EMP_STRIKE is the only one.
/// </summary>
public enum AbilityType { EMP_STRIKE }
