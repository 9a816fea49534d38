/// <summary>
/// Resource kinds; minerals are the only one.
/// </summary>
public enum ResourceType { MINERAL }
