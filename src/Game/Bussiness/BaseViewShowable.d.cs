/*
 * Two-method interface whose implementers provide Show and Destroy.
 */
namespace Game.Bussiness{
	public interface BaseViewShowable{
		void Show();
		void Destroy();
	}
}
