/// <summary>
/// States of a ship's AI: idle or attacking.
/// </summary>
public enum SpaceshipAIState { IDLE, ATTACK }
