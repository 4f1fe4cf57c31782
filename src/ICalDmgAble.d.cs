/// <summary>
/// Implementers return a long and must assign the out flag before returning.
/// </summary>
public interface ICalDmgAble{
	long calDmg(out bool isRealDmg);
}
