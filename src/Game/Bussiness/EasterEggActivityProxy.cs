/*
 * A Proxy with empty initialize and reload hooks whose GetEasterNameAndDifficult assigns null to
 * both out strings whatever ids it is given, so callers must handle null.
 */
namespace Game.Bussiness
{
	public class EasterEggActivityProxy : Proxy
	{
		public EasterEggActivityProxy(Facade facade):base(facade)
		{
		}
		
		public override void OnInitialize()
		{
			
		}
		
		public override void OnLuaReload()
		{

		}

		public void GetEasterNameAndDifficult(long battleEggItemId, long battleEggDifficult, out string eggName, out string difficultyDesc)
		{
			eggName = null;
			difficultyDesc = null;
		}

		public void Send16598()
		{
			PrintUtils.LogError("待实现");
		}
	}
}
