/// <summary>
/// How the loading panel animates; the main scene picks fade.
/// </summary>
public enum LoadingAnimationType
{
    fade,
    slideToLeft,
    slideToRight
}
