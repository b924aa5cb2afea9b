/*
 * Keeps the first Analytics component to wake as the static Instance, and holds event-name
 * constants for callers of LogEvent.
 */
using System;
using Firebase.Analytics;
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static readonly string LOG;
    public static readonly string LOG_SHOW_SCREEN = "ShowScreen";

    public static Analytics Instance { get; private set; }
    
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void LogEvent(String name)
    {
    }

}
