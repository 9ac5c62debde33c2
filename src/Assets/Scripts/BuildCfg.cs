/*
 * Static build settings: a debug switch that starts on, plus two read-only app identifier strings.
 */
using UnityEngine;

public static class BuildCfg
{
    public static bool IsDebugOn = true;
    public static readonly string AppKey = "YOUR_APP_KEY";
    public static readonly string AppId = "YOUR_APP_ID";
}
