/// <summary>
/// Ten battle kinds with implicit int values, None at 0 through Assist at 9.
/// </summary>
public enum CSBattleType : int{
	None,
	Pvp,
	Cooperate,
	Pk,
	Double,
	Single,
	Train,
	DayChallenge,
	GoldDungeon,
	Assist
}
