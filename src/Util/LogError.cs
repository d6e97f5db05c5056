using UnityEngine;

/// <summary>
/// Reports an error with the line it was raised at and the object concerned, if any.
/// </summary>
public class LogError
{
    public LogError(string message, int line, Object context)
    {
        Debug.LogError(message + " (line " + line + (context != null ? ", " + context.name : "") + ")");
    }
}
