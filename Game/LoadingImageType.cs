/// <summary>
/// Loading indicator kind, a fill bar or an icon; main uses bar.
/// </summary>
public enum LoadingImageType
{
    bar,
    icon
}
