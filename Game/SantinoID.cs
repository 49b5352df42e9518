/// <summary>
/// Keys SantinoData entries; Scenes makes one object per value, named after it.
/// </summary>
public enum SantinoID
{
    Santino1,
    Santino2
}
