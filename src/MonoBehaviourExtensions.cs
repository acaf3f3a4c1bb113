using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Delegate forms of the engine's string-named calls: the name is the delegate's method name, so
/// the method must belong to the behaviour it is called on.
/// </summary>
public static class MonoBehaviourExtensions
{
	public static void Invoke(this MonoBehaviour mb, Action method, float time)
	{
		mb.Invoke(method.Method.Name, time);
	}

	public static void InvokeRepeating(this MonoBehaviour mb, Action method, float time, float repeatRate)
	{
		mb.InvokeRepeating(method.Method.Name, time, repeatRate);
	}

	// Cancels the pending call of that method, then invokes it anew.
	public static void Reinvoke(this MonoBehaviour mb, Action method, float time)
	{
		mb.CancelInvoke(method.Method.Name);
		mb.Invoke(method.Method.Name, time);
	}

	public static void ReinvokeRepeating(this MonoBehaviour mb, Action method, float time, float repeatRate)
	{
		mb.CancelInvoke(method.Method.Name);
		mb.InvokeRepeating(method.Method.Name, time, repeatRate);
	}

	public static void CancelInvoke(this MonoBehaviour mb, Action method)
	{
		mb.CancelInvoke(method.Method.Name);
	}

	// Stops the running routine of that name and starts it again.
	public static void RestartCoroutine(this MonoBehaviour mb, Func<IEnumerator> routine)
	{
		mb.StopCoroutine(routine.Method.Name);
		mb.StartCoroutine(routine.Method.Name);
	}
}
