/// <summary>
/// Names which process, if any, is under way: none, building, upgrading or research.
/// </summary>
public enum ProcessType { NONE, BUILDING, UPGRADING, RESEARCH }
