/// <summary>
/// The side an object is on: allied, enemy or neutral.
/// </summary>
public enum Allegiance { ALLY, ENEMY, NEUTRAL }
