/*
 * Static Debug class that shadows UnityEngine.Debug for the whole project: each method forwards to
 * the Unity method of the same name, and isDebugBuild passes straight through. Every logging,
 * drawing and Assert member carries Conditional("DEBUG"), so code compiled without DEBUG defined
 * contains none of those calls.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

//Wrapper for Unity Debug class, with 2 changes:
//1)It auto-excludes all dirty code from release version via #define DEBUG precompile filter
//2)Has option of throwing exceptions when in debug mode

public static class Debug
{
    public static bool isDebugBuild { get { return UnityEngine.Debug.isDebugBuild; } }

	/// <summary>
	/// Calls are removed, arguments included, at any call site compiled without DEBUG, so side
	/// effects written inside the arguments do not run there.
	/// </summary>
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void Log(object message) { UnityEngine.Debug.Log(message); } 
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void Log(object message, Object context) { UnityEngine.Debug.Log(message, context); } 
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void LogError(object message) { UnityEngine.Debug.LogError(message); } 
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void LogError(object message, Object context) { UnityEngine.Debug.LogError(message, context); }
	/// <summary>
	/// The message is turned into a string with ToString before it is forwarded, so it must not be
	/// null.
	/// </summary>
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void LogWarning(object message) { UnityEngine.Debug.LogWarning(message.ToString()); }
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void LogWarning(object message, Object context) { UnityEngine.Debug.LogWarning(message.ToString(), context); }
 
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color = new Color(), float duration = 0f, bool depthTest = true) { UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest); }
 
	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color = new Color(), float duration = 0f, bool depthTest = true) { UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest); }

    /// <summary>
    /// Throws a plain Exception when the condition is false; without DEBUG both the call and the
    /// evaluation of its condition disappear, so the condition must not carry needed side effects.
    /// </summary>
    [System.Diagnostics.ConditionalAttribute("DEBUG")]
    public static void Assert(bool condition)
    {
        if (condition == false)
            throw new Exception();

    }

        

}
