/*
 * Forwards debug messages to Unity's console through Debug.Log.
 */
using UnityEngine;

public static class Log
{
    public static void d(string message)
    {
        Debug.Log(message);
    }
}
