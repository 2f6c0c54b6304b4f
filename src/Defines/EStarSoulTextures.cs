/// <summary>
/// Star soul texture indexes; GT_SHOW_TEXTURE is the only one, at 0.
/// </summary>
public enum EStarSoulTextures
{
    GT_SHOW_TEXTURE = 0,
}
