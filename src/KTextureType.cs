/// <summary>
/// Texture categories: Icon, which is 0, and Hero, which is 1.
/// </summary>
public enum KTextureType {
	Icon,
	Hero,
}
