/// <summary>
/// Two members with explicit int values, so their numbers don't depend on order.
/// </summary>
public enum SoundEnum : int{
	Login = 506,
	Background_MainCity = 510
}
