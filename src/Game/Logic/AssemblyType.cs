namespace Game.Logic
{
	/// <summary>
	/// The assembly ClassUtils looks a class up in. The callers name it in several ways; all of
	/// the battle, logic, data and editor-side classes are compiled into this one assembly, so every
	/// member leads to the same place.
	/// </summary>
	public enum AssemblyType
	{
		CSharp,
		AssemblyCSharp,
		Game,
		LOGIC,
		Bussiness,
		HotUpdate,
		ASSEMBLY_GAMEBASE,
		Editor,
	}
}
