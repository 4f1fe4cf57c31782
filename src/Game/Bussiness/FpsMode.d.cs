/*
 * Internal two-member enum: PowerSave is 0 and default, TopSpeed is 1.
 */
namespace Game.Bussiness{
	internal enum FpsMode{
		PowerSave,
		TopSpeed
	}
}
