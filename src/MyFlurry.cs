/*
 * Keeps its GameObject alive across scene loads and offers static LogEvent and EndTimeEvent
 * methods that other classes call with event names; their bodies do no work.
 */
using System;
using UnityEngine;

public class MyFlurry : MonoBehaviour
{
    readonly String FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";
    private static bool isFirebaseInit;
    // Use this for initialization
    void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}

    public static void LogEvent(string eventName)
    {
    }

    public static void LogEvent(string eventName, bool timed)
    {
    }
    public static void EndTimeEvent(string eventName)
    {
    }
}
