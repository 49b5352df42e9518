using UnityEngine;

public static class CustomDebug
{
    public static void Log(Object context, string title, string message, CustomLogType type = CustomLogType.info)
    {
        Log(context, title, message, type == CustomLogType.failure ? "red" : "white");
    }

    /// <summary>
    /// Logs the context's name, the title and the message, in the given rich-text colour.
    /// </summary>
    public static void Log(Object context, string title, string message, string color)
    {
        Debug.Log($"<color={color}>[{context.name}] {title}: {message}</color>");
    }
}
