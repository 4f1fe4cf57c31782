/// <summary>
/// Seven audio source categories with implicit int values, from BGM at 0 to UILOOP at 6.
/// </summary>
public enum AudioSourceType : int{
	BGM,
	UI,
	SKILL,
	VOICE,
	SP,
	SKILLLOOP,
	UILOOP
}
