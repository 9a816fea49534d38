/// <summary>
/// The kinds of play: campaign, survival or training.
/// </summary>
public enum GameMode { CAMPAIGN, SURVIVAL, TRAINING }
