/// <summary>
/// Normal is 1 and Exiting is 2, so default(LoopCountMode), which is 0, names no member.
/// </summary>
public enum LoopCountMode{
	Normal = 1,
	Exiting = 2
}
