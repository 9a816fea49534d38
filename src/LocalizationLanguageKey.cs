/// <summary>Order matches the language dropdown options.</summary>
public enum LocalizationLanguageKey { ENGLISH, RUSSIAN }
