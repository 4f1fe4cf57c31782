/*
 * Internal enum whose single member add_buff has the value 0.
 */
namespace Game.Bussiness{
	internal enum GridEventType{
		add_buff
	}
}
