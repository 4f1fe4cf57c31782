/// <summary>
/// Each member's value equals the number in its name, so casting gives it directly.
/// </summary>
public enum DynamicAtlasSpec{
	Size_256 = 256,
	Size_512 = 512,
	Size_1024 = 1024,
	Size_2048 = 2048
}
