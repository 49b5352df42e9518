using System.Reflection;

/// <summary>
/// Sets serialized fields, private or public, as Unity fills them when it loads a scene.
/// </summary>
public static class Serialized
{
    public static void Set(object target, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
        }
    }
}
